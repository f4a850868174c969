/*
 * Adds a required boolean EnableHint column to the AppWorks table when applied, and drops it again
 * when rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20250321143025_updateHint")]
    public partial class updateHint : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so defaultValue false gives every existing row a value;
            // without it, adding the column to a populated table would fail.
            migrationBuilder.AddColumn<bool>(
                name: "EnableHint",
                table: "AppWorks",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any stored EnableHint values, so applying Up again
            // resets every row to false.
            migrationBuilder.DropColumn(
                name: "EnableHint",
                table: "AppWorks");
        }
    }
}
