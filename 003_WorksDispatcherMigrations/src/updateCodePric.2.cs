using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations;

/// <inheritdoc />
[DbContext(typeof(DispatcherDbContext))]
[Migration("20250305160627_updateCodePric")]
public partial class updateCodePric : Migration
{
}
