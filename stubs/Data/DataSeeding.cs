// Stand-in for Volo.Abp.Data (not served here): data seed contributors and the seeder that runs
// them in module order, and the ConnectionStringName attribute.
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Modularity;

namespace Volo.Abp.Data;

public interface IDataSeedContributor
{
    Task SeedAsync(DataSeedContext context);
}

public class DataSeedContext
{
}

public interface IDataSeeder
{
    Task SeedAsync(DataSeedContext? context = null);
}

/// <summary>
/// Runs every contributor, registered or found in a loaded module's assembly, in one new DI scope:
/// the contributors of a module's assembly run after those of the modules it depends on. Changes
/// they left unsaved in the scope's DbContext are saved at the end.
/// </summary>
public class DataSeeder : IDataSeeder, ITransientDependency
{
    private readonly IServiceScopeFactory _scopeFactory;
    private readonly IModuleContainer _moduleContainer;

    public DataSeeder(IServiceScopeFactory scopeFactory, IModuleContainer moduleContainer)
    {
        _scopeFactory = scopeFactory;
        _moduleContainer = moduleContainer;
    }

    public async Task SeedAsync(DataSeedContext? context = null)
    {
        context ??= new DataSeedContext();
        using var scope = _scopeFactory.CreateScope();
        var services = scope.ServiceProvider;
        var assemblies = _moduleContainer.Modules.Select(m => m.Assembly).Distinct().ToList();
        var contributorTypes = services.GetServices<IDataSeedContributor>().Select(c => c.GetType())
            .Concat(assemblies.SelectMany(a => a.GetTypes()).Where(t =>
                typeof(IDataSeedContributor).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition))
            .Distinct()
            .OrderBy(t => assemblies.IndexOf(t.Assembly) is var i && i >= 0 ? i : int.MaxValue)
            .ToList();
        foreach (var type in contributorTypes)
        {
            var contributor = (IDataSeedContributor)ActivatorUtilities.GetServiceOrCreateInstance(services, type);
            await contributor.SeedAsync(context);
        }
        var dbContext = services.GetService<DbContext>();
        if (dbContext != null)
        {
            await dbContext.SaveChangesAsync();
        }
    }
}

[AttributeUsage(AttributeTargets.Class)]
public class ConnectionStringNameAttribute : Attribute
{
    public string Name { get; }

    public ConnectionStringNameAttribute(string name)
    {
        Name = name;
    }
}
