using Microsoft.EntityFrameworkCore.Migrations;

namespace Works.Dispatcher.Migrations;

#nullable disable

[Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(global::Works.Dispatcher.EntityFrameworkCore.DispatcherDbContext))]
[Migration("20250502090716_updateJobTypeVersion")]
public partial class updateJobTypeVersion :  Microsoft.EntityFrameworkCore.Migrations.Migration
{
}
