using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations;

[DbContext(typeof(DispatcherDbContext))]
[Migration("20250420161808_updateMaterial4")]
public partial class updateMaterial4 : Migration
{
}
