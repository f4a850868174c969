/*
 * EF Core migration for DispatcherDbContext that removes the Materials column from WorkInvoice on
 * upgrade and re-creates it as nullable TEXT on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20250505075949_updateInvoiceBinding4")]
    public partial class updateInvoiceBinding4 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards whatever Materials values rows held.
            migrationBuilder.DropColumn(
                name: "Materials",
                table: "WorkInvoice");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The column comes back nullable, so existing rows get null; the dropped values are
            // not restored.
            migrationBuilder.AddColumn<string>(
                name: "Materials",
                table: "WorkInvoice",
                type: "TEXT",
                nullable: true);
        }
    }
}
