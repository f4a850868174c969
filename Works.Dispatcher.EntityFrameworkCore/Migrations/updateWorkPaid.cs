/*
 * Migration that drops the WorkPaid integer column from AppWorks and restores it on rollback.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    public partial class updateWorkPaid : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Stored WorkPaid values are lost here; running Down does not recover them.
            migrationBuilder.DropColumn(
                name: "WorkPaid",
                table: "AppWorks");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The column comes back non-nullable, so every existing row gets the default 0.
            migrationBuilder.AddColumn<int>(
                name: "WorkPaid",
                table: "AppWorks",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);
        }
    }
}
