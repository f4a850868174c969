/*
 * Removes the Location column from the WorkImage and WorkAttachment tables when applied, and
 * restores it as a required text column when rolled back. The Migration attribute registers it
 * against DispatcherDbContext, and the framework calls Up or Down.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20250220131809_removeFileLocation")]
    public partial class removeFileLocation : Migration
    {
        public removeFileLocation()
        {
        }

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping a column discards its stored values, so Down can restore the schema but not
            // the data.
            migrationBuilder.DropColumn(
                name: "Location",
                table: "WorkImage");

            migrationBuilder.DropColumn(
                name: "Location",
                table: "WorkAttachment");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so existing rows need a value; each gets an empty
            // string.
            migrationBuilder.AddColumn<string>(
                name: "Location",
                table: "WorkImage",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            // Mirrors the WorkImage column so both tables regain identical definitions.
            migrationBuilder.AddColumn<string>(
                name: "Location",
                table: "WorkAttachment",
                type: "TEXT",
                nullable: false,
                defaultValue: "");
        }
    }
}
