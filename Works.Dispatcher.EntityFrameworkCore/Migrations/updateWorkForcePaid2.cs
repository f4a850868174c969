/*
 * Replaces the boolean ForcePaid column on AppWorks with a nullable text ForcePaidDependencyWorkId
 * and a required text SubForcePaidWorkList. Down reverses the change.
 */
#pragma warning disable 1591

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Volo.Abp.EntityFrameworkCore;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20250518150345_updateWorkForcePaid2")]
    public partial class updateWorkForcePaid2 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every stored flag.
            migrationBuilder.DropColumn(
                name: "ForcePaid",
                table: "AppWorks");

            migrationBuilder.AddColumn<string>(
                name: "ForcePaidDependencyWorkId",
                table: "AppWorks",
                type: "TEXT",
                nullable: true);

            // The column is non-nullable, so existing rows need a default; they get an empty
            // string.
            migrationBuilder.AddColumn<string>(
                name: "SubForcePaidWorkList",
                table: "AppWorks",
                type: "TEXT",
                nullable: false,
                defaultValue: "");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down drops both new columns first, losing their values.
            migrationBuilder.DropColumn(
                name: "ForcePaidDependencyWorkId",
                table: "AppWorks");

            migrationBuilder.DropColumn(
                name: "SubForcePaidWorkList",
                table: "AppWorks");

            // The flag comes back as false on every row, so flags dropped by Up are not restored.
            migrationBuilder.AddColumn<bool>(
                name: "ForcePaid",
                table: "AppWorks",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }
    }
}
