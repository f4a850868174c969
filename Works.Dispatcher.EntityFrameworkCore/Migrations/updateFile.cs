#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    public partial class updateFile : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
