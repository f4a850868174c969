/*
 * Changes the dispatcher database schema: Up adds a nullable AppointmentTime column to AppWorks
 * and switches AppPriorities.Code from INTEGER to TEXT, and Down undoes both, dropping the column
 * first and then restoring the integer type.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Works.Dispatcher.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20240612145147_AddAppointmentTime")]
    /// <inheritdoc />
    public partial class AddAppointmentTime : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so existing work rows need no appointment value when it is
            // added.
            migrationBuilder.AddColumn<DateTime>(
                name: "AppointmentTime",
                table: "AppWorks",
                type: "TEXT",
                nullable: true);

            // Code stays non-nullable across the type change.
            migrationBuilder.AlterColumn<string>(
                name: "Code",
                table: "AppPriorities",
                type: "TEXT",
                nullable: false,
                oldClrType: typeof(int),
                oldType: "INTEGER");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every stored appointment time.
            migrationBuilder.DropColumn(
                name: "AppointmentTime",
                table: "AppWorks");

            // Codes stored as non-numeric text after Up may not convert back to INTEGER.
            migrationBuilder.AlterColumn<int>(
                name: "Code",
                table: "AppPriorities",
                type: "INTEGER",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "TEXT");
        }
    }
}
