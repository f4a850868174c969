using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Data;
using Works.Dispatcher.Data;
using Works.Dispatcher.DbMigrator;
using Works.Dispatcher.EntityFrameworkCore;

// Reads appsettings.json beside the program; the connection string's relative path resolves from
// the working directory (this project's folder under dotnet run).
using var application = await AbpApplicationFactory.CreateAsync<DbMigratorModule>(options =>
{
    options.Configuration.BasePath = AppContext.BaseDirectory;
});
await application.InitializeAsync();

using (var scope = application.ServiceProvider.CreateScope())
{
    // The migrations cannot be replayed on SQLite, so a new database is made from the model and
    // every migration is recorded as applied. An existing database is left as it is.
    var dbContext = scope.ServiceProvider.GetRequiredService<DispatcherDbContext>();
    if (await dbContext.Database.EnsureCreatedAsync())
    {
        await dbContext.Database.ExecuteSqlRawAsync(
            dbContext.GetService<IHistoryRepository>().GetCreateIfNotExistsScript());
        var productVersion = ProductInfo.GetVersion();
        foreach (var migrationId in dbContext.Database.GetMigrations())
        {
            await dbContext.Database.ExecuteSqlAsync(
                $"INSERT INTO \"__EFMigrationsHistory\" (\"MigrationId\", \"ProductVersion\") VALUES ({migrationId}, {productVersion})");
        }
        Console.WriteLine("Created the database from the model.");
    }
}

using (var scope = application.ServiceProvider.CreateScope())
{
    foreach (var migrator in scope.ServiceProvider.GetServices<IDispatcherDbSchemaMigrator>())
    {
        await migrator.MigrateAsync();
    }
}

using (var scope = application.ServiceProvider.CreateScope())
{
    await scope.ServiceProvider.GetRequiredService<IDataSeeder>().SeedAsync();
}

await application.ShutdownAsync();
Console.WriteLine("Database migrated and seeded.");
