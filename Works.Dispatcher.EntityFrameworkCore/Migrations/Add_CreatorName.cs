/*
 * Adds a nullable string column named CreatorName, with provider type TEXT, to twelve tables
 * through Entity Framework Core migrations, and removes it again on rollback. Up and Down name the
 * same twelve tables in the same order, so each is the exact inverse of the other. The DbContext
 * and Migration attributes bind this step to DispatcherDbContext, and its migration id places it
 * among the context's other migrations.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Volo.Abp.EntityFrameworkCore;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20240327062544_Add_CreatorName")]
    public partial class Add_CreatorName: Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is nullable, it can be added to tables that already hold rows
            // without a default value. Existing rows simply read null, so no backfill step is
            // needed before the application writes names. The same column definition repeats
            // unchanged for each table below.
            migrationBuilder.AddColumn<string>(
                name: "CreatorName",
                table: "WorkTargetTime",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CreatorName",
                table: "WorkStatus",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CreatorName",
                table: "WorkRequester",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CreatorName",
                table: "WorkLocation",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CreatorName",
                table: "WorkImage",
                type: "TEXT",
                nullable: true);

            // Each AddColumn call is independent and touches only its own table. To add or drop a
            // table from this change, edit both Up and Down so the two lists stay identical.
            migrationBuilder.AddColumn<string>(
                name: "CreatorName",
                table: "WorkHandler",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CreatorName",
                table: "WorkDueNext",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CreatorName",
                table: "WorkContactor",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CreatorName",
                table: "WorkComment",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CreatorName",
                table: "WorkAttachment",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CreatorName",
                table: "WorkActualTime",
                type: "TEXT",
                nullable: true);

            // JobDetail is the only table here without the Work prefix, yet it gets the same
            // column definition as the rest.
            migrationBuilder.AddColumn<string>(
                name: "CreatorName",
                table: "JobDetail",
                type: "TEXT",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any CreatorName values written since Up ran, so rolling
            // back this migration loses that data.
            migrationBuilder.DropColumn(
                name: "CreatorName",
                table: "WorkTargetTime");

            migrationBuilder.DropColumn(
                name: "CreatorName",
                table: "WorkStatus");

            migrationBuilder.DropColumn(
                name: "CreatorName",
                table: "WorkRequester");

            migrationBuilder.DropColumn(
                name: "CreatorName",
                table: "WorkLocation");

            migrationBuilder.DropColumn(
                name: "CreatorName",
                table: "WorkImage");

            migrationBuilder.DropColumn(
                name: "CreatorName",
                table: "WorkHandler");

            migrationBuilder.DropColumn(
                name: "CreatorName",
                table: "WorkDueNext");

            migrationBuilder.DropColumn(
                name: "CreatorName",
                table: "WorkContactor");

            migrationBuilder.DropColumn(
                name: "CreatorName",
                table: "WorkComment");

            migrationBuilder.DropColumn(
                name: "CreatorName",
                table: "WorkAttachment");

            migrationBuilder.DropColumn(
                name: "CreatorName",
                table: "WorkActualTime");

            // Once this last drop runs, none of the twelve tables has the CreatorName column that
            // Up added. Running Up again then adds the columns without a conflict.
            migrationBuilder.DropColumn(
                name: "CreatorName",
                table: "JobDetail");
        }
    }
}
