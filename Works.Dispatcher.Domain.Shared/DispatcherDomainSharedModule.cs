/*
 * Registers the shared domain layer as an ABP module. It depends on the listed framework shared
 * modules. Before services are configured, it runs the one-time global-feature and
 * object-extension configurators. It then registers this assembly's embedded files, the Dispatcher
 * localization resource and the mapping from error codes to that resource.
 */
using Volo.Abp.AuditLogging;
using Volo.Abp.BackgroundJobs;
using Volo.Abp.BlobStoring.Database;
using Volo.Abp.FeatureManagement;
using Volo.Abp.Identity;
using Volo.Abp.Localization;
using Volo.Abp.Localization.ExceptionHandling;
using Volo.Abp.Modularity;
using Volo.Abp.OpenIddict;
using Volo.Abp.PermissionManagement;
using Volo.Abp.SettingManagement;
using Volo.Abp.TenantManagement;
using Volo.Abp.Validation.Localization;
using Volo.Abp.VirtualFileSystem;
using Works.Dispatcher.Localization;

namespace Works.Dispatcher;

[DependsOn(
    typeof(AbpAuditLoggingDomainSharedModule),
    typeof(AbpBackgroundJobsDomainSharedModule),
    typeof(AbpFeatureManagementDomainSharedModule),
    typeof(AbpIdentityDomainSharedModule),
    typeof(AbpOpenIddictDomainSharedModule),
    typeof(AbpPermissionManagementDomainSharedModule),
    typeof(AbpSettingManagementDomainSharedModule),
    typeof(AbpTenantManagementDomainSharedModule)
)]
[DependsOn(typeof(BlobStoringDatabaseDomainSharedModule))]
public class DispatcherDomainSharedModule : AbpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        // Runs in the pre-configure phase, so these settings exist before any module's
        // ConfigureServices runs. Both configurators guard themselves with a one-time runner, so
        // repeat calls do nothing.
        DispatcherGlobalFeatureConfigurator.Configure();
        DispatcherModuleExtensionConfigurator.Configure();
    }

    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpVirtualFileSystemOptions>(options =>
        {
            // Embedding this assembly's files into the virtual file system is what lets the
            // "/Localization/Dispatcher" JSON path below resolve.
            options.FileSets.AddEmbedded<DispatcherDomainSharedModule>();
        });

        Configure<AbpLocalizationOptions>(options =>
        {
            // English is the default culture. AddBaseTypes lets keys missing here fall back to the
            // validation resource's texts.
            options.Resources
                .Add<DispatcherResource>("en")
                .AddBaseTypes(typeof(AbpValidationResource))
                .AddVirtualJson("/Localization/Dispatcher");

            options.DefaultResourceType = typeof(DispatcherResource);
        });

        Configure<AbpExceptionLocalizationOptions>(options =>
        {
            // Error codes prefixed with the "Dispatcher" namespace are localized from this
            // resource.
            options.MapCodeNamespace("Dispatcher", typeof(DispatcherResource));
        });
    }
}
