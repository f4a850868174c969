#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    /// <summary>
    /// updateCodePrice
    /// </summary>
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20250305161202_updateCodePrice")]
    public partial class updateCodePrice : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every stored TradeType value; reverting with Down
            // restores the column but not the data.
            migrationBuilder.DropColumn(
                name: "TradeType",
                table: "JobType");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Existing JobType rows need a value for a non-nullable column, so the empty default
            // fills them when the column is re-added.
            migrationBuilder.AddColumn<string>(
                name: "TradeType",
                table: "JobType",
                type: "TEXT",
                nullable: false,
                defaultValue: "");
        }
    }
}
