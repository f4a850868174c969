/*
 * Schema migration whose Up removes TradeType from JobType and adds two TIMESTAMP columns to
 * AppIncentCodeApply, one nullable and one required; Down reverses both steps in the opposite
 * direction.
 */
using System;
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
            // Dropping the column discards its stored values, which Down cannot bring back.
            migrationBuilder.DropColumn(
                name: "TradeType",
                table: "JobType");

            migrationBuilder.AddColumn<DateTime>(
                name: "CodePriceDate",
                table: "AppIncentCodeApply",
                type: "TIMESTAMP",
                nullable: true);

            // A non-nullable column needs a default so existing rows get a value; year 1 here
            // equals DateTime.MinValue.
            migrationBuilder.AddColumn<DateTime>(
                name: "CodePriceTime",
                table: "AppIncentCodeApply",
                type: "TIMESTAMP",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "CodePriceDate",
                table: "AppIncentCodeApply");

            migrationBuilder.DropColumn(
                name: "CodePriceTime",
                table: "AppIncentCodeApply");

            // Existing JobType rows receive an empty string to satisfy the non-null constraint,
            // not their former TradeType values.
            migrationBuilder.AddColumn<string>(
                name: "TradeType",
                table: "JobType",
                type: "TEXT",
                nullable: false,
                defaultValue: "");
        }
    }
}
