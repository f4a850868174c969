// Stand-in for Volo.Abp.EntityFrameworkCore.Sqlite (not served here): UseSqlite on the DbContext
// options, with the connection string named Default in configuration.
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Volo.Abp.EntityFrameworkCore.Sqlite;

public static class AbpDbContextOptionsSqliteExtensions
{
    public static void UseSqlite(this AbpDbContextOptions options)
    {
        options.ConfigureProvider = (serviceProvider, builder) =>
            builder.UseSqlite(serviceProvider.GetRequiredService<IConfiguration>().GetConnectionString("Default"));
    }
}
