/*
 * Declares the application contracts module and the framework contract modules it depends on.
 * Before services are configured, it runs the DTO extension setup. That setup goes through a
 * static OneTimeRunner, so calling it again does not run the body a second time.
 */
using Volo.Abp.Account;
using Volo.Abp.FeatureManagement;
using Volo.Abp.Identity;
using Volo.Abp.Modularity;
using Volo.Abp.ObjectExtending;
using Volo.Abp.PermissionManagement;
using Volo.Abp.SettingManagement;
using Volo.Abp.Threading;
using Volo.Abp.TenantManagement;

namespace Works.Dispatcher;

[DependsOn(
    typeof(DispatcherDomainSharedModule),
    typeof(AbpAccountApplicationContractsModule),
    typeof(AbpFeatureManagementApplicationContractsModule),
    typeof(AbpIdentityApplicationContractsModule),
    typeof(AbpPermissionManagementApplicationContractsModule),
    typeof(AbpSettingManagementApplicationContractsModule),
    typeof(AbpTenantManagementApplicationContractsModule),
    typeof(AbpObjectExtendingModule)
)]
public class DispatcherApplicationContractsModule : AbpModule
{
    /// <summary>
    /// ABP runs PreConfigureServices on every module before any ConfigureServices, so extensions
    /// set up here exist before other modules configure services.
    /// </summary>
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        DispatcherDtoExtensions.Configure();
    }
}

public static class DispatcherDtoExtensions
{
    /// <summary>
    /// Because the field is static, one guard covers every call to Configure in the process.
    /// </summary>
    private static readonly OneTimeRunner OneTimeRunner = new OneTimeRunner();

    public static void Configure()
    {
        OneTimeRunner.Run(() =>
        {

        });
    }
}
