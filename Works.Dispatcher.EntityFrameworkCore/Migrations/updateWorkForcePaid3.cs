/*
 * Adds a nullable TEXT column ForcePaidDependencyWorkOrderId to the AppWorks table when the
 * migration is applied, and drops it again when it is rolled back. EF Core ties the migration to
 * DispatcherDbContext through the attributes and orders it by the timestamped id.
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
    [Migration("20250518174430_updateWorkForcePaid3")]
    public partial class updateWorkForcePaid3 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(
                name: "ForcePaidDependencyWorkOrderId",
                table: "AppWorks",
                type: "TEXT",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every value stored in it, so running Up again brings
            // the column back empty.
            migrationBuilder.DropColumn(
                name: "ForcePaidDependencyWorkOrderId",
                table: "AppWorks");
        }
    }
}
