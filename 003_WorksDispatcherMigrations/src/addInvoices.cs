using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Works.Dispatcher.Migrations
{
    public partial class addInvoices : Migration
    {
        /// <summary>
        /// Rolls back the invoice schema by dropping its three tables; all their data is lost.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Line items are dropped first, because a table that another table still references by
            // foreign key cannot be dropped.
            migrationBuilder.DropTable(
                name: "WorkInvoiceItem");

            migrationBuilder.DropTable(
                name: "WorkInvoice");

            migrationBuilder.DropTable(
                name: "ContractorInvoice");
        }
    }
}
