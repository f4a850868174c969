/*
 * Builds DispatcherDbContext outside the running application for EF Core design-time commands,
 * reading the "Default" connection string from the DbMigrator project's appsettings.json and
 * targeting SQLite.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.Extensions.Configuration;
using System.IO;

namespace Works.Dispatcher.EntityFrameworkCore
{
    /* This class is needed for EF Core console commands
     * (like Add-Migration and Update-Database commands) */
    public class DispatcherDbContextFactory : IDesignTimeDbContextFactory<DispatcherDbContext>
    {
        public DispatcherDbContext CreateDbContext(string[] args)
        {
            // Registers extension mappings first so the model these tools build matches the one
            // the running app builds.
            DispatcherEfCoreEntityExtensionMappings.Configure();

            var configuration = BuildConfiguration();

            var builder = new DbContextOptionsBuilder<DispatcherDbContext>()
                .UseSqlite(configuration.GetConnectionString("Default"));

            return new DispatcherDbContext(builder.Options);
        }

        private static IConfigurationRoot BuildConfiguration()
        {
            // Path is relative to the working directory; a missing file throws because it is not
            // optional.
            var builder = new ConfigurationBuilder()
                .SetBasePath(Path.Combine(Directory.GetCurrentDirectory(), "../Works.Dispatcher.DbMigrator/"))
                .AddJsonFile("appsettings.json", optional: false);

            return builder.Build();
        }
    }
}
