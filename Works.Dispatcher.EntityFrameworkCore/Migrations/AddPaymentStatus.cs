/*
 * Schema migration for the dispatcher database context: Up adds a required integer WorkPaid column
 * to AppWorks, and Down removes it again.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Volo.Abp.EntityFrameworkCore;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20240612122941_AddPaymentStatus")]
    public partial class AddPaymentStatus : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows get 0 because the column is not nullable and each row needs a value.
            migrationBuilder.AddColumn<int>(
                name: "WorkPaid",
                table: "AppWorks",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {

            // Dropping the column discards its stored values, and a later Up brings it back filled
            // with 0.
            migrationBuilder.DropColumn(
                name: "WorkPaid",
                table: "AppWorks");

        }
    }
}
