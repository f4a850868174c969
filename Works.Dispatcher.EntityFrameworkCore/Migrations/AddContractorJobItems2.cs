/*
 * Adds a non-nullable boolean IsCreatedByContractor column to the JobItem table and removes it
 * again on rollback, with Down undoing exactly what Up adds.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20250208173546_AddContractorJobItems2")]
    /// <inheritdoc />
    public partial class AddContractorJobItems2 : Migration
    {
        public AddContractorJobItems2()
        {
        }

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, rows already in JobItem are filled with the
            // default false.
            migrationBuilder.AddColumn<bool>(
                name: "IsCreatedByContractor",
                table: "JobItem",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every stored flag value, so rolling back and reapplying
            // resets them all to false.
            migrationBuilder.DropColumn(
                name: "IsCreatedByContractor",
                table: "JobItem");
        }
    }
}
