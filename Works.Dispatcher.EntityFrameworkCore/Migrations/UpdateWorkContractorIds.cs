/*
 * EF Core migration that renames the AppWorks column ContractorId to ContractorIds when applied,
 * and renames it back when rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20241101104406_UpdateWorkContractorIds")]
    public partial class UpdateWorkContractorIds : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A rename keeps the column's existing values and type, so stored data carries over
            // under the new name.
            migrationBuilder.RenameColumn(
                name: "ContractorId",
                table: "AppWorks",
                newName: "ContractorIds");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // This exactly mirrors Up, so a rollback restores the original column name without
            // losing data.
            migrationBuilder.RenameColumn(
                name: "ContractorIds",
                table: "AppWorks",
                newName: "ContractorId");
        }
    }
}
