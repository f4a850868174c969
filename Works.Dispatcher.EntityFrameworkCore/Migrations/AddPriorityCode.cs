using Microsoft.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Works.Dispatcher.EntityFrameworkCore;
#nullable disable

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20240612124253_AddPriorityCode")]
    public partial class AddPriorityCode : Migration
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
