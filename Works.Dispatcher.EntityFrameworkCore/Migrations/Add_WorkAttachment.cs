/*
 * Schema migration for the dispatcher context that removes the FilePath text column from WorkImage
 * and WorkAttachment, then links each WorkAttachment row to a work in AppWorks through an indexed
 * foreign key. Down undoes these steps in reverse order, so the key is dropped before the index it
 * uses.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20240327054226_Add_WorkAttachment")]
    public partial class Add_WorkAttachment : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any stored paths, and Down brings the column back
            // empty.
            migrationBuilder.DropColumn(
                name: "FilePath",
                table: "WorkImage");

            migrationBuilder.DropColumn(
                name: "FilePath",
                table: "WorkAttachment");

            // Indexes the key column so lookups and cascade deletes from AppWorks need not scan
            // WorkAttachment.
            migrationBuilder.CreateIndex(
                name: "IX_WorkAttachment_WorkAttachmentWorkId",
                table: "WorkAttachment",
                column: "WorkAttachmentWorkId");

            // With cascade, deleting a work also deletes its attachment rows. Down drops the
            // constraint by this same name, so both must match.
            migrationBuilder.AddForeignKey(
                name: "WorkImageWorkId",
                table: "WorkAttachment",
                column: "WorkAttachmentWorkId",
                principalTable: "AppWorks",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "WorkImageWorkId",
                table: "WorkAttachment");

            migrationBuilder.DropIndex(
                name: "IX_WorkAttachment_WorkAttachmentWorkId",
                table: "WorkAttachment");

            // The column is re-added as nullable TEXT because existing rows get no value back.
            migrationBuilder.AddColumn<string>(
                name: "FilePath",
                table: "WorkImage",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "FilePath",
                table: "WorkAttachment",
                type: "TEXT",
                nullable: true);
        }
    }
}
