/*
 * An Entity Framework Core schema migration: Up creates three tables, ContractorInvoice,
 * WorkInvoice and WorkInvoiceItem, and Down drops the same three. Each table gets a single
 * non-nullable Guid Id column stored as TEXT and used as its primary key.
 */
using Microsoft.EntityFrameworkCore;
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
        /// Inverse of Down, in reverse order. Only each table's key is known: the other columns
        /// were lost with this migration's Designer model.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every table here follows this shape: one non-nullable Guid Id column of store type
            // TEXT, with a primary key constraint on it.
            migrationBuilder.CreateTable(
                name: "ContractorInvoice",
                columns: table => new { Id = table.Column<Guid>(type: "TEXT", nullable: false) },
                constraints: table => table.PrimaryKey("PK_ContractorInvoice", x => x.Id));

            migrationBuilder.CreateTable(
                name: "WorkInvoice",
                columns: table => new { Id = table.Column<Guid>(type: "TEXT", nullable: false) },
                constraints: table => table.PrimaryKey("PK_WorkInvoice", x => x.Id));

            migrationBuilder.CreateTable(
                name: "WorkInvoiceItem",
                columns: table => new { Id = table.Column<Guid>(type: "TEXT", nullable: false) },
                constraints: table => table.PrimaryKey("PK_WorkInvoiceItem", x => x.Id));
        }

        /// <summary>
        /// These CreateTable calls declare no foreign keys, so the drop order here is not required
        /// by any constraint. It simply mirrors the creation order.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropped first because it was created last in Up.
            migrationBuilder.DropTable(
                name: "WorkInvoiceItem");

            migrationBuilder.DropTable(
                name: "WorkInvoice");

            migrationBuilder.DropTable(
                name: "ContractorInvoice");
        }
    }
}
