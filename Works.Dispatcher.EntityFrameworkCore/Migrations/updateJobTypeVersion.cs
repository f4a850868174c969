/*
 * Schema migration that adds a required integer Version column to the JobType table when applied
 * and removes it when rolled back.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations;

[DbContext(typeof(DispatcherDbContext))]
[Migration("20250502090716_updateJobTypeVersion")]
public partial class updateJobTypeVersion : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The column is non-nullable, so rows already in the table need a value; the default fills
        // them with 0.
        migrationBuilder.AddColumn<int>(
            table: "JobType",
            name: "Version",
            type: "INTEGER",
            nullable: false,
            defaultValue: 0);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Rolling back deletes the column along with every stored Version value.
        migrationBuilder.DropColumn(
            table: "JobType",
            name: "Version");
    }
}
