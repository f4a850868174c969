using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Works.Dispatcher.Migrations;

[DbContext(typeof(Works.Dispatcher.EntityFrameworkCore.DispatcherDbContext))]
[Migration("20250208173546_AddContractorJobItems2")]
public partial class AddContractorJobItems2 : Migration
{
    /// <summary>
    /// Empty parameterless constructor; EF Core tooling instantiates the migration through it when
    /// applying or listing migrations.
    /// </summary>
    public AddContractorJobItems2()
    {
    }
}
