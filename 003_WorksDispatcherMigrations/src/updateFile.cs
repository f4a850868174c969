#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    public partial class updateFile : Migration
    {
    }
}
