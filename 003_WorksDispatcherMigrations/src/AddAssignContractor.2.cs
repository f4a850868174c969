#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20240912102309_AddAssignContractor")]
    public partial class AddAssignContractor : Migration
    {
    }
}
