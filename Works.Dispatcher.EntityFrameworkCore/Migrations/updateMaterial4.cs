/*
 * Changes the ContractorMaterial table's columns: Up drops two columns, renames a third and adds a
 * required date column, and Down undoes each step in reverse order. Values in dropped columns are
 * lost and are not brought back by Down.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20250420161808_updateMaterial4")]
    public partial class updateMaterial4 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping DeleterId and IsDeleted deletes their stored values for every row.
            migrationBuilder.DropColumn(
                name: "DeleterId",
                table: "ContractorMaterial");

            migrationBuilder.DropColumn(
                name: "IsDeleted",
                table: "ContractorMaterial");

            // A rename keeps the existing column data in place, with no conversion, under the new
            // name Creator.
            migrationBuilder.RenameColumn(
                name: "DeletionTime",
                table: "ContractorMaterial",
                newName: "Creator");

            // Because the column is non-nullable, existing rows are filled with DateTime.MinValue
            // (0001-01-01).
            migrationBuilder.AddColumn<DateTime>(
                name: "DateTime",
                table: "ContractorMaterial",
                type: "TEXT",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "DateTime",
                table: "ContractorMaterial");

            migrationBuilder.RenameColumn(
                name: "Creator",
                table: "ContractorMaterial",
                newName: "DeletionTime");

            // Re-added DeleterId starts as null on every row.
            migrationBuilder.AddColumn<Guid>(
                name: "DeleterId",
                table: "ContractorMaterial",
                type: "TEXT",
                nullable: true);

            // Every existing row gets IsDeleted = false, whatever it held before Up ran.
            migrationBuilder.AddColumn<bool>(
                name: "IsDeleted",
                table: "ContractorMaterial",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }
    }
}
