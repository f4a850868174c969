/*
 * Changes the schema in one step. Up renames a WorkImage column, adds text and flag columns to
 * AppWorks, JobItem and WorkImage, and creates a WorkAttachment table that holds only a Guid key.
 * Down undoes each of those changes. EF Core runs Up when this migration is applied and Down when
 * the database is rolled back past it.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    public partial class Add_IsFollowUp : Migration
    {
        /// <summary>
        /// Inverse of Down, in reverse order. This migration's Designer model is lost, so the column
        /// types follow the entities' properties and WorkAttachment gets only its key.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Renaming keeps the stored paths, whereas dropping and re-adding the column would
            // leave it empty.
            migrationBuilder.RenameColumn(
                name: "ImagePath",
                table: "WorkImage",
                newName: "FilePath");

            // The column is nullable, so existing rows get null and no default is needed.
            migrationBuilder.AddColumn<string>(
                name: "SafetyIssues",
                table: "AppWorks",
                type: "TEXT",
                nullable: true);

            // The column is non-nullable, so existing rows need a value; each current row gets
            // false, stored in the INTEGER column.
            migrationBuilder.AddColumn<bool>(
                name: "IsFollowUp",
                table: "AppWorks",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "Note",
                table: "JobItem",
                type: "TEXT",
                nullable: true);

            // As with IsFollowUp, each existing JobItem row gets false.
            migrationBuilder.AddColumn<bool>(
                name: "IsOriginal",
                table: "JobItem",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "FileName",
                table: "WorkImage",
                type: "TEXT",
                nullable: true);

            // The Guid key is stored with the TEXT column type.
            migrationBuilder.CreateTable(
                name: "WorkAttachment",
                columns: table => new { Id = table.Column<Guid>(type: "TEXT", nullable: false) },
                constraints: table => table.PrimaryKey("PK_WorkAttachment", x => x.Id));
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table deletes any attachment rows, and Down keeps no copy of them.
            migrationBuilder.DropTable(
                name: "WorkAttachment");

            migrationBuilder.DropColumn(
                name: "FileName",
                table: "WorkImage");

            migrationBuilder.DropColumn(
                name: "IsOriginal",
                table: "JobItem");

            migrationBuilder.DropColumn(
                name: "Note",
                table: "JobItem");

            migrationBuilder.DropColumn(
                name: "IsFollowUp",
                table: "AppWorks");

            // Dropping the column discards any safety-issue text already stored.
            migrationBuilder.DropColumn(
                name: "SafetyIssues",
                table: "AppWorks");

            // The stored paths come back under the old column name with their values intact.
            migrationBuilder.RenameColumn(
                name: "FilePath",
                table: "WorkImage",
                newName: "ImagePath");
        }
    }
}
