/*
 * Removes the Materials column from the WorkInvoice table when applied, and re-adds it as a
 * non-nullable TEXT column when rolled back.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20250505080241_updateInvoiceBinding6")]
    public partial class updateInvoiceBinding6 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards its stored values, and rolling back does not bring them
            // back.
            migrationBuilder.DropColumn(
                name: "Materials",
                table: "WorkInvoice");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The default gives existing rows a value, which the non-nullable column requires.
            migrationBuilder.AddColumn<string>(
                name: "Materials",
                table: "WorkInvoice",
                type: "TEXT",
                nullable: false,
                defaultValue: "");
        }
    }
}
