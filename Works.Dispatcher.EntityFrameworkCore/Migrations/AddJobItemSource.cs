using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CC0021 // Use nameof

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    public partial class AddJobItemSource : Migration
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
