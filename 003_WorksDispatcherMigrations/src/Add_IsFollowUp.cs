using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    public partial class Add_IsFollowUp : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table deletes every stored attachment row, and Up cannot bring them
            // back.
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

            migrationBuilder.DropColumn(
                name: "SafetyIssues",
                table: "AppWorks");

            // Runs last, after the new columns are dropped, so WorkImage again has ImagePath
            // holding the same values FilePath held; the data in FileName is not kept.
            migrationBuilder.RenameColumn(
                name: "FilePath",
                table: "WorkImage",
                newName: "ImagePath");
        }
    }
}
