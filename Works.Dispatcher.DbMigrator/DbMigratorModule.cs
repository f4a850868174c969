using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Modularity;
using Works.Dispatcher.EntityFrameworkCore;

namespace Works.Dispatcher.DbMigrator;

[DependsOn(typeof(DispatcherEntityFrameworkCoreModule))]
public class DbMigratorModule : AbpModule
{
    /// <summary>
    /// The database is made from the model and the migrations are only recorded as applied, so the
    /// schema migrator's MigrateAsync must not fail on the model's difference from the snapshot.
    /// </summary>
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.ConfigureDbContext<DispatcherDbContext>(options =>
            options.ConfigureWarnings(w => w.Ignore(RelationalEventId.PendingModelChangesWarning)));
    }
}
