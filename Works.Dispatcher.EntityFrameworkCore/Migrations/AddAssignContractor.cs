/*
 * Adds two nullable columns to the JobItem table, a text Contractor and a Guid ContractorId, and
 * removes them again on rollback; Down drops exactly the columns Up creates.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Volo.Abp.EntityFrameworkCore;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20240912102309_AddAssignContractor")]
    public partial class AddAssignContractor: Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing JobItem rows need no default value when the column is added.
            migrationBuilder.AddColumn<string>(
                name: "Contractor",
                table: "JobItem",
                type: "TEXT",
                nullable: true);

            // The Guid is given store type TEXT, so the identifier is kept as a text value.
            migrationBuilder.AddColumn<Guid>(
                name: "ContractorId",
                table: "JobItem",
                type: "TEXT",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping these columns discards any contractor values stored in them.
            migrationBuilder.DropColumn(
                name: "Contractor",
                table: "JobItem");

            migrationBuilder.DropColumn(
                name: "ContractorId",
                table: "JobItem");
        }
    }
}
