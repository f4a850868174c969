/*
 * Removes the DateTime column from the ContractorMaterial table when applied, and adds it back
 * when rolled back.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;
using Volo.Abp.EntityFrameworkCore;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20250409093341_updateMaterial2")]
    public partial class updateMaterial2 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards its stored values, so rolling back cannot recover them.
            migrationBuilder.DropColumn(
                name: "DateTime",
                table: "ContractorMaterial");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The restored column is non-nullable, so existing rows are filled with the minimum
            // DateTime value as the default, stored as TEXT.
            migrationBuilder.AddColumn<DateTime>(
                name: "DateTime",
                table: "ContractorMaterial",
                type: "TEXT",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
        }
    }
}
