using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    public partial class AddWorkOperation : Migration
    {
        /// <summary>
        /// Inverse of Down. Only the table's key is known: its other columns were lost with this
        /// migration's Designer model.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "WorkOperation",
                columns: table => new { Id = table.Column<Guid>(type: "TEXT", nullable: false) },
                constraints: table => table.PrimaryKey("PK_WorkOperation", x => x.Id));
        }
    }
}
