using System.Security.Claims;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Identity;
using Volo.Abp.Modularity;
using Volo.Abp.Security.Claims;
using Works.Dispatcher.DbMigrator;
using Works.Dispatcher.EntityFrameworkCore;
using Xunit;

namespace Works.Dispatcher.Tests;

[DependsOn(typeof(DispatcherApplicationModule), typeof(DispatcherEntityFrameworkCoreModule))]
public class DispatcherTestModule : AbpModule
{
}

/// <summary>
/// One SQLite file for the whole run, made by the DbMigrator program itself, and the application's
/// modules started on it. Tests share the data, so each one makes or picks what it needs.
/// </summary>
public class DispatcherFixture : IAsyncLifetime
{
    public string DbPath { get; } = Path.Combine(Path.GetTempPath(), $"dispatcher-test-{Guid.NewGuid():N}.db");
    public IAbpApplicationWithInternalServiceProvider App { get; private set; } = null!;

    public async Task InitializeAsync()
    {
        Environment.SetEnvironmentVariable("Abp__Telemetry__IsEnabled", "false");
        Environment.SetEnvironmentVariable("ConnectionStrings__Default", $"Data Source={DbPath}");
        // The web project's appsettings.json, copied beside the DbMigrator's, may be the one read.
        Environment.SetEnvironmentVariable("TestContractorPassword", "12345");
        await RunDbMigratorAsync();
        App = await AbpApplicationFactory.CreateAsync<DispatcherTestModule>();
        await App.InitializeAsync();
    }

    /// <summary>Runs the DbMigrator's own entry point, as `dotnet run` does.</summary>
    public static async Task RunDbMigratorAsync()
    {
        if (typeof(DbMigratorModule).Assembly.EntryPoint!.Invoke(null, [Array.Empty<string>()]) is Task task)
            await task;
    }

    /// <summary>Runs the action in a new scope, acting as the named seeded user.</summary>
    public async Task<T> AsUser<T>(string userName, Func<IServiceProvider, Task<T>> action)
    {
        using var scope = App.ServiceProvider.CreateScope();
        var services = scope.ServiceProvider;
        var user = (await services.GetRequiredService<IRepository<IdentityUser, Guid>>()
            .GetListAsync(x => x.NormalizedUserName == userName.ToUpper(), true)).Single();
        var roleIds = user.Roles.Select(r => r.RoleId).ToList();
        var roles = await services.GetRequiredService<IRepository<IdentityRole, Guid>>().GetListAsync(r => roleIds.Contains(r.Id));
        var claims = roles.Select(r => new Claim(ClaimTypes.Role, r.Name))
            .Append(new Claim(ClaimTypes.NameIdentifier, user.Id.ToString()))
            .Append(new Claim(ClaimTypes.Name, user.UserName));
        using (services.GetRequiredService<ICurrentPrincipalAccessor>().Change(new ClaimsPrincipal(new ClaimsIdentity(claims, "Test"))))
            return await action(services);
    }

    public async Task DisposeAsync()
    {
        await App.ShutdownAsync();
        App.Dispose();
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        System.IO.File.Delete(DbPath);
    }
}

[CollectionDefinition(Name)]
public class DispatcherCollection : ICollectionFixture<DispatcherFixture>
{
    public const string Name = "dispatcher";
}
