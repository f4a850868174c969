/*
 * An Entity Framework Core migration that adds contractor price, location and paid columns to
 * WorkInvoice, renames the AppInvoice total to BalanceDue and adds a TotalAmountDue column. Up
 * applies these changes and Down undoes them in reverse order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20250324083949_updateInvoice4")]
    public partial class updateInvoice4 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of 0 fills existing rows, which a non-nullable new column needs.
            migrationBuilder.AddColumn<decimal>(
                name: "ContractorPrice",
                table: "WorkInvoice",
                type: "TEXT",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<string>(
                name: "Location",
                table: "WorkInvoice",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "Paid",
                table: "WorkInvoice",
                type: "TEXT",
                nullable: true);

            // A rename keeps the stored values, so each old total becomes that row's balance due.
            migrationBuilder.RenameColumn(
                name: "TotalAmount",
                table: "AppInvoice",
                newName: "BalanceDue");

            // Existing rows get 0 here; nothing is copied from the renamed column.
            migrationBuilder.AddColumn<decimal>(
                name: "TotalAmountDue",
                table: "AppInvoice",
                type: "TEXT",
                maxLength: 128,
                nullable: false,
                defaultValue: 0m);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down reverses Up's steps in the opposite order, and any values in the dropped
            // columns are lost.
            migrationBuilder.DropColumn(
                name: "TotalAmountDue",
                table: "AppInvoice");

            migrationBuilder.RenameColumn(
                name: "BalanceDue",
                table: "AppInvoice",
                newName: "TotalAmount");

            // The dropped WorkInvoice columns lose their data.
            migrationBuilder.DropColumn(
                name: "ContractorPrice",
                table: "WorkInvoice");

            migrationBuilder.DropColumn(
                name: "Location",
                table: "WorkInvoice");

            migrationBuilder.DropColumn(
                name: "Paid",
                table: "WorkInvoice");
        }
    }
}
