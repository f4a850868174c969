/*
 * Renames the BatchInvoice table's WorkInvoiceItems column to WorkInvoices when applied, and back
 * when rolled back, so the schema follows the DispatcherDbContext model for this migration.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20250330155619_updateBatchInvoice2")]
    /// <inheritdoc />
    public partial class updateBatchInvoice2 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A rename keeps the column's stored data, unlike dropping and re-adding it.
            migrationBuilder.RenameColumn(
                name: "WorkInvoiceItems",
                table: "BatchInvoice",
                newName: "WorkInvoices");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Uses Up's names in reverse; if they disagree, a rollback leaves the column under a
            // name the earlier model does not expect.
            migrationBuilder.RenameColumn(
                name: "WorkInvoices",
                table: "BatchInvoice",
                newName: "WorkInvoiceItems");
        }
    }
}
