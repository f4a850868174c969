/*
 * Renames the two coordinate columns of the Location table through an EF Core migration: Up moves
 * Lat and Lon to Latitude and Longitude, and Down restores the short names.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations;

[DbContext(typeof(DispatcherDbContext))]
[Migration("20240612110941_ChangeLocation")]
public partial class ChangeLocation : Migration
{
    /// <summary>
    /// Uses RenameColumn rather than drop and add, so the stored coordinate values stay in place.
    /// </summary>
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.RenameColumn(
            name: "Lat",
            table: "Location",
            newName: "Latitude");

        migrationBuilder.RenameColumn(
            name: "Lon",
            table: "Location",
            newName: "Longitude");
    }

    /// <summary>
    /// Must mirror Up exactly, so that rolling back leaves the schema where Up found it.
    /// </summary>
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.RenameColumn(
            name: "Latitude",
            table: "Location",
            newName: "Lat");

        migrationBuilder.RenameColumn(
            name: "Longitude",
            table: "Location",
            newName: "Lon");
    }
}
