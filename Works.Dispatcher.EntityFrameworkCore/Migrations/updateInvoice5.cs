/*
 * Adds a nullable text WorkOrderId column to the WorkInvoice table and drops it when the migration
 * is reverted.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(global::Works.Dispatcher.EntityFrameworkCore.DispatcherDbContext))]
    [Migration("20250324085121_updateInvoice5")]
    public partial class updateInvoice5 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being nullable, the column can be added to rows already in WorkInvoice without a
            // default value, and those rows read as null.
            migrationBuilder.AddColumn<string>(
                name: "WorkOrderId",
                table: "WorkInvoice",
                type: "TEXT",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any WorkOrderId values stored since Up ran.
            migrationBuilder.DropColumn(
                name: "WorkOrderId",
                table: "WorkInvoice");
        }
    }
}
