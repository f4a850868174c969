#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Volo.Abp.EntityFrameworkCore;
using Works.Dispatcher.EntityFrameworkCore;

namespace Works.Dispatcher.Migrations
{
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20240327062544_Add_CreatorName")]
    public partial class Add_CreatorName : Migration
    {
    }
}
