using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20241101104406_UpdateWorkContractorIds")]
    public partial class UpdateWorkContractorIds : Migration
    {
    }
}
