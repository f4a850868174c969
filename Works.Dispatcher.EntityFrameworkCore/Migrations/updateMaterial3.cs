/*
 * Changes the WorkOrderJobTasks table schema: Up renames one column and adds a required decimal
 * column, and Down undoes both steps in reverse order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20250409110046_updateMaterial3")]
    public partial class updateMaterial3 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Renaming keeps the values already stored in the column, which a drop and re-add
            // would lose.
            migrationBuilder.RenameColumn(
                name: "MaterialEntry",
                table: "WorkOrderJobTasks",
                newName: "MaterialName");

            // The default of 0 fills existing rows, so the NOT NULL column can be added to a table
            // that already has data. decimal(18,3) holds up to 15 integer digits and 3 decimals,
            // such as 123.456.
            migrationBuilder.AddColumn<decimal>(
                name: "MaterialCutOrLength",
                table: "WorkOrderJobTasks",
                type: "decimal(18,3)",
                nullable: false,
                defaultValue: 0m);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards its stored values, so rolling back loses them.
            migrationBuilder.DropColumn(
                name: "MaterialCutOrLength",
                table: "WorkOrderJobTasks");

            migrationBuilder.RenameColumn(
                name: "MaterialName",
                table: "WorkOrderJobTasks",
                newName: "MaterialEntry");
        }
    }
}
