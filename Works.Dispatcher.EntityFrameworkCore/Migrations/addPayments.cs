#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace Works.Dispatcher.Migrations
{

    public partial class addPayments : Migration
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
