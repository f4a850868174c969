using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20250505080241_updateInvoiceBinding6")]
    public partial class updateInvoiceBinding6 : Migration
    {
    }
}
