/*
 * Moves the JobType table between two column layouts: Up drops three price columns and renames two
 * others, and Down reverses the renames and adds the three columns back. Down recreates only the
 * columns, so their earlier values are not restored.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20250305160627_updateCodePric")]
    public partial class updateCodePric : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping deletes the column along with the value it held in every JobType row.
            migrationBuilder.DropColumn(
                name: "BasePriceExclGst",
                table: "JobType");

            migrationBuilder.DropColumn(
                name: "TradeBuyPriceExLgst",
                table: "JobType");

            migrationBuilder.DropColumn(
                name: "TradesBuyPriceIncGst",
                table: "JobType");

            // The old and new names differ only in letter case, and the column keeps its values.
            migrationBuilder.RenameColumn(
                name: "BasePriceInclGst",
                table: "JobType",
                newName: "BasePriceInclGST");

            // The renamed column keeps its stored values under the new name.
            migrationBuilder.RenameColumn(
                name: "TradesRegionalAdjustment",
                table: "JobType",
                newName: "SPTInclGSTWithMargin");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses both renames from Up, keeping each column's data.
            migrationBuilder.RenameColumn(
                name: "BasePriceInclGST",
                table: "JobType",
                newName: "BasePriceInclGst");

            migrationBuilder.RenameColumn(
                name: "SPTInclGSTWithMargin",
                table: "JobType",
                newName: "TradesRegionalAdjustment");

            // Each re-added column is non-nullable TEXT, so existing rows receive the default
            // given here.
            migrationBuilder.AddColumn<string>(
                name: "BasePriceExclGst",
                table: "JobType",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "TradeBuyPriceExLgst",
                table: "JobType",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "TradesBuyPriceIncGst",
                table: "JobType",
                type: "TEXT",
                nullable: false,
                defaultValue: "");
        }
    }
}
