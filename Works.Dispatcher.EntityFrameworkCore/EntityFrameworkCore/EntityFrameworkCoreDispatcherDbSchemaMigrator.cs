using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;
using Works.Dispatcher.Data;

namespace Works.Dispatcher.EntityFrameworkCore;

/// <summary>
/// Transient, so each call resolves its context from the provider scope it was created in.
/// </summary>
public class EntityFrameworkCoreDispatcherDbSchemaMigrator
    : IDispatcherDbSchemaMigrator, ITransientDependency
{
    private readonly IServiceProvider _serviceProvider;

    public EntityFrameworkCoreDispatcherDbSchemaMigrator(
        IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    /// <summary>
    /// Applies only pending migrations; if the database file does not exist, MigrateAsync creates
    /// it.
    /// </summary>
    public async Task MigrateAsync()
    {
        /* We intentionally resolving the DispatcherDbContext
         * from IServiceProvider (instead of directly injecting it)
         * to properly get the connection string of the current tenant in the
         * current scope.
         */

        await _serviceProvider
            .GetRequiredService<DispatcherDbContext>()
            .Database
            .MigrateAsync();
    }
}
