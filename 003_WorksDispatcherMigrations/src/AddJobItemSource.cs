using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CC0021 // Use nameof

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    public partial class AddJobItemSource : Migration
    {
    }
}
