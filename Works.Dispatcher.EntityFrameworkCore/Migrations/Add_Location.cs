/*
 * Reshapes the JobLocation table and the JobItem link to it through EF Core's migration pipeline.
 * Up replaces three text columns with one nullable integer Location column and renames the JobItem
 * foreign-key column from LocationId to JobLocationId, along with its index and constraint. Down
 * reverses each step in the opposite order. Both methods drop the foreign key first and re-create
 * it last, so the key column is never renamed while a constraint still names it.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Works.Dispatcher.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    public partial class Add_Location : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The constraint is dropped before its column is renamed and is re-added under the new
            // name at the end of this method.
            migrationBuilder.DropForeignKey(
                name: "FK_JobItem_JobLocation_LocationId",
                table: "JobItem");

            migrationBuilder.DropColumn(
                name: "Address",
                table: "JobLocation");

            migrationBuilder.DropColumn(
                name: "Description",
                table: "JobLocation");

            migrationBuilder.DropColumn(
                name: "Link",
                table: "JobLocation");

            migrationBuilder.RenameColumn(
                name: "LocationId",
                table: "JobItem",
                newName: "JobLocationId");

            migrationBuilder.RenameIndex(
                name: "IX_JobItem_LocationId",
                table: "JobItem",
                newName: "IX_JobItem_JobLocationId");

            // Being nullable, the column can be added to existing JobLocation rows without a
            // default value.
            migrationBuilder.AddColumn<int>(
                name: "Location",
                table: "JobLocation",
                type: "INTEGER",
                nullable: true);

            // NoAction sets no cascade, so deleting a JobLocation does not propagate to the
            // JobItem rows that reference it.
            migrationBuilder.AddForeignKey(
                name: "FK_JobItem_JobLocation_JobLocationId",
                table: "JobItem",
                column: "JobLocationId",
                principalTable: "JobLocation",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_JobItem_JobLocation_JobLocationId",
                table: "JobItem");

            migrationBuilder.DropColumn(
                name: "Location",
                table: "JobLocation");

            migrationBuilder.RenameColumn(
                name: "JobLocationId",
                table: "JobItem",
                newName: "LocationId");

            migrationBuilder.RenameIndex(
                name: "IX_JobItem_JobLocationId",
                table: "JobItem",
                newName: "IX_JobItem_LocationId");

            // The empty-string default lets this NOT NULL column be added to rows that already
            // exist; the text dropped by Up is not brought back.
            migrationBuilder.AddColumn<string>(
                name: "Address",
                table: "JobLocation",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "Description",
                table: "JobLocation",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "Link",
                table: "JobLocation",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            // Restores the constraint under its earlier name, matching the column name restored
            // above.
            migrationBuilder.AddForeignKey(
                name: "FK_JobItem_JobLocation_LocationId",
                table: "JobItem",
                column: "LocationId",
                principalTable: "JobLocation",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);
        }
    }
}
