using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(global::Works.Dispatcher.EntityFrameworkCore.DispatcherDbContext))]
    [Migration("20240325142203_Add_WorkData")]
    public partial class Add_WorkData : Migration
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
