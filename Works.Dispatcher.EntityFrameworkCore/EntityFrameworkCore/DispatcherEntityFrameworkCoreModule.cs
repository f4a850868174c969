/*
 * Registers the dispatcher's EF Core layer as an ABP module. It depends on the EF Core integration
 * of each ABP module whose tables DispatcherDbContext maps, and applies entity extension mappings
 * before any service registration. It then registers the context with repositories for every
 * entity, selects SQLite for ABP DbContexts and turns off default unit-of-work transactions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.AuditLogging.EntityFrameworkCore;
using Volo.Abp.BackgroundJobs.EntityFrameworkCore;
using Volo.Abp.BlobStoring.Database.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore.Sqlite;
using Volo.Abp.FeatureManagement.EntityFrameworkCore;
using Volo.Abp.Identity.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Volo.Abp.OpenIddict.EntityFrameworkCore;
using Volo.Abp.PermissionManagement.EntityFrameworkCore;
using Volo.Abp.SettingManagement.EntityFrameworkCore;
using Volo.Abp.TenantManagement.EntityFrameworkCore;
using Volo.Abp.Uow;

namespace Works.Dispatcher.EntityFrameworkCore
{
    [DependsOn(
        typeof(DispatcherDomainModule),
        typeof(AbpIdentityEntityFrameworkCoreModule),
        typeof(AbpOpenIddictEntityFrameworkCoreModule),
        typeof(AbpPermissionManagementEntityFrameworkCoreModule),
        typeof(AbpSettingManagementEntityFrameworkCoreModule),
        typeof(AbpEntityFrameworkCoreSqliteModule),
        typeof(AbpBackgroundJobsEntityFrameworkCoreModule),
        typeof(AbpAuditLoggingEntityFrameworkCoreModule),
        typeof(AbpTenantManagementEntityFrameworkCoreModule),
        typeof(AbpFeatureManagementEntityFrameworkCoreModule)
    )]
    [DependsOn(typeof(BlobStoringDatabaseEntityFrameworkCoreModule))]
    public class DispatcherEntityFrameworkCoreModule : AbpModule
    {
        /// <summary>
        /// PreConfigureServices runs for all modules before any ConfigureServices, so the extension
        /// mappings are set before the DbContext is registered.
        /// </summary>
        public override void PreConfigureServices(ServiceConfigurationContext context)
        {
            DispatcherEfCoreEntityExtensionMappings.Configure();
        }

        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddAbpDbContext<DispatcherDbContext>(options =>
            {
                /* Remove "includeAllEntities: true" to create
                 * default repositories only for aggregate roots */
                options.AddDefaultRepositories(includeAllEntities: true);
            });

            // Applies to every context ABP configures through AbpDbContextOptions, not only this
            // one.
            Configure<AbpDbContextOptions>(options =>
            {
                /* The main point to change your DBMS.
                 * See also DispatcherDbContextFactory for EF Core tooling. */
                options.UseSqlite();
            });

            Configure<AbpUnitOfWorkDefaultOptions>(options =>
            {
                // With this setting, units of work do not open a database transaction unless one
                // is requested explicitly.
                options.TransactionBehavior = UnitOfWorkTransactionBehavior.Disabled;
            });
        }
    }
}
