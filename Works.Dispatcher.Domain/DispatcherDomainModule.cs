/*
 * Registers the domain layer as an ABP module: it declares the framework domain modules it builds
 * on and sets a few service options. The module offers two UI languages, turns multi-tenancy off
 * and swaps the email sender for ABP's null sender.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Volo.Abp.AuditLogging;
using Volo.Abp.BackgroundJobs;
using Volo.Abp.BlobStoring;
using Volo.Abp.BlobStoring.Database;
using Volo.Abp.Emailing;
using Volo.Abp.FeatureManagement;
using Volo.Abp.Identity;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Volo.Abp.MultiTenancy;
using Volo.Abp.OpenIddict;
using Volo.Abp.PermissionManagement.Identity;
using Volo.Abp.PermissionManagement.OpenIddict;
using Volo.Abp.SettingManagement;
using Volo.Abp.TenantManagement;

namespace Works.Dispatcher;

/// <summary>
/// ABP initializes each module listed here before this one, so their services and options are in
/// place when ConfigureServices runs.
/// </summary>
[DependsOn(
    typeof(DispatcherDomainSharedModule),
    typeof(AbpAuditLoggingDomainModule),
    typeof(AbpBackgroundJobsDomainModule),
    typeof(AbpFeatureManagementDomainModule),
    typeof(AbpIdentityDomainModule),
    typeof(AbpOpenIddictDomainModule),
    typeof(AbpPermissionManagementDomainOpenIddictModule),
    typeof(AbpPermissionManagementDomainIdentityModule),
    typeof(AbpSettingManagementDomainModule),
    typeof(AbpTenantManagementDomainModule),
    typeof(AbpEmailingModule)
)]
[DependsOn(typeof(BlobStoringDatabaseDomainModule))]
public class DispatcherDomainModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpLocalizationOptions>(options =>
        {
            // Each LanguageInfo gives the culture name, the UI culture name and the display name;
            // the en-NZ entry also names a flag icon.
            options.Languages.Add(new LanguageInfo("en-NZ", "en-NZ", "English", "gb"));
            options.Languages.Add(new LanguageInfo("zh-Hans", "zh-Hans", "简体中文"));
        });

        Configure<AbpMultiTenancyOptions>(options => { options.IsEnabled = false; });

        // Replace removes the first IEmailSender registration and adds the null sender as a
        // singleton, so every resolve of IEmailSender gets that one instance.
        context.Services.Replace(ServiceDescriptor.Singleton<IEmailSender, NullEmailSender>());
    }
}
