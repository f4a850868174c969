using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20250321143025_updateHint")]
    public partial class updateHint : Migration
    {
    }
}
