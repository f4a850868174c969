using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations;

/// <inheritdoc />
[DbContext(typeof(DispatcherDbContext))]
[Migration("20250208171456_AddContractorJobItems")]
public partial class AddContractorJobItems : Migration
{
}
