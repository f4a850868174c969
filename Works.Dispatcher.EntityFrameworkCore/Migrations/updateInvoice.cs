/*
 * Entity Framework Core migration that renames the AppInvoice column Images to Image when applied
 * and renames it back when rolled back.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20250324070411_updateInvoice")]
    public partial class updateInvoice : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A rename keeps the values already stored in the column, where dropping it and adding
            // a new one would lose them.
            migrationBuilder.RenameColumn(
                name: "Images",
                table: "AppInvoice",
                newName: "Image");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Mirrors Up in reverse, so rolling back restores the column name Images.
            migrationBuilder.RenameColumn(
                name: "Image",
                table: "AppInvoice",
                newName: "Images");
        }
    }
}
