// Stand-in for Volo.Abp.EntityFrameworkCore's registration of a DbContext (not served here):
// AddAbpDbContext registers the context per DI scope, its provider and the default repositories.
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Options;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Microsoft.Extensions.DependencyInjection;

public static class AbpDbContextServiceCollectionExtensions
{
    /// <summary>
    /// The context is also served as DbContext (which the default repositories use) and as each type
    /// named by its ReplaceDbContext attributes.
    /// </summary>
    public static IServiceCollection AddAbpDbContext<TDbContext>(
        this IServiceCollection services,
        Action<AbpDbContextRegistrationOptions>? optionsBuilder = null)
        where TDbContext : AbpDbContext<TDbContext>
    {
        var options = new AbpDbContextRegistrationOptions();
        optionsBuilder?.Invoke(options);

        services.AddDbContext<TDbContext>((serviceProvider, builder) =>
        {
            var configure = serviceProvider.GetRequiredService<IOptions<AbpDbContextOptions>>().Value.ConfigureProvider
                ?? throw new InvalidOperationException("No database provider: configure AbpDbContextOptions with UseSqlite().");
            configure(serviceProvider, builder);
        });
        services.TryAddScoped<DbContext>(sp => sp.GetRequiredService<TDbContext>());
        foreach (var replaced in typeof(TDbContext).GetCustomAttributes<ReplaceDbContextAttribute>())
        {
            services.AddScoped(replaced.DbContextType, sp => sp.GetRequiredService<TDbContext>());
        }
        services.TryAddTransient(typeof(IDbContextProvider<>), typeof(DbContextProvider<>));
        if (options.DefaultRepositories)
        {
            services.TryAddTransient(typeof(IRepository<,>), typeof(DefaultRepository<,>));
        }
        return services;
    }
}

/// <summary>The repository for any entity of the registered context.</summary>
[DisableConventionalRegistration]
internal class DefaultRepository<TEntity, TKey> : EfCoreRepository<DbContext, TEntity, TKey>
    where TEntity : class
{
    public DefaultRepository(IDbContextProvider<DbContext> dbContextProvider) : base(dbContextProvider)
    {
    }
}
