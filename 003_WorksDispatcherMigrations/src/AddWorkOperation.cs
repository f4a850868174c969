#nullable disable

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    public partial class AddWorkOperation : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
