#pragma warning disable 1591

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Works.Dispatcher.EntityFrameworkCore;

namespace Works.Dispatcher.Migrations
{
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20250518150345_updateWorkForcePaid2")]
    public partial class updateWorkForcePaid2 : Migration
    {
    }
}
