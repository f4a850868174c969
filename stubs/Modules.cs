// Stand-in for the Volo.Abp modules that the parts' [DependsOn] name (not served here). Each is an
// empty module: the stand-ins' services in this assembly are registered by Volo.Abp.Core's
// conventions (ITransientDependency and the like) once any of these modules is loaded.
using Volo.Abp.Modularity;

namespace Volo.Abp.Account
{
    /// <summary>
    /// None of these classes declares [DependsOn] or configures services, so loading one pulls in
    /// no further module. ABP's modules of these names each declare the modules they build on and
    /// register their own services.
    /// </summary>
    public class AbpAccountApplicationContractsModule : AbpModule { }
}

namespace Volo.Abp.AuditLogging
{
    public class AbpAuditLoggingDomainSharedModule : AbpModule { }
    public class AbpAuditLoggingDomainModule : AbpModule { }
}

namespace Volo.Abp.AuditLogging.EntityFrameworkCore
{
    public class AbpAuditLoggingEntityFrameworkCoreModule : AbpModule { }
}

namespace Volo.Abp.BackgroundJobs
{
    public class AbpBackgroundJobsDomainSharedModule : AbpModule { }
    public class AbpBackgroundJobsDomainModule : AbpModule { }
}

namespace Volo.Abp.BackgroundJobs.EntityFrameworkCore
{
    public class AbpBackgroundJobsEntityFrameworkCoreModule : AbpModule { }
}

namespace Volo.Abp.BlobStoring.Database
{
    public class BlobStoringDatabaseDomainSharedModule : AbpModule { }
    public class BlobStoringDatabaseDomainModule : AbpModule { }
}

namespace Volo.Abp.BlobStoring.Database.EntityFrameworkCore
{
    public class BlobStoringDatabaseEntityFrameworkCoreModule : AbpModule { }
}

namespace Volo.Abp.Emailing
{
    public class AbpEmailingModule : AbpModule { }
}

namespace Volo.Abp.EntityFrameworkCore.Sqlite
{
    public class AbpEntityFrameworkCoreSqliteModule : AbpModule { }
}

namespace Volo.Abp.FeatureManagement
{
    public class AbpFeatureManagementDomainSharedModule : AbpModule { }
    public class AbpFeatureManagementDomainModule : AbpModule { }
    public class AbpFeatureManagementApplicationContractsModule : AbpModule { }
}

namespace Volo.Abp.FeatureManagement.EntityFrameworkCore
{
    public class AbpFeatureManagementEntityFrameworkCoreModule : AbpModule { }
}

namespace Volo.Abp.Identity
{
    public class AbpIdentityDomainSharedModule : AbpModule { }
    public class AbpIdentityDomainModule : AbpModule { }
    public class AbpIdentityApplicationContractsModule : AbpModule { }
}

namespace Volo.Abp.Identity.EntityFrameworkCore
{
    /// <summary>
    /// This module registers nothing, while ABP's registers the identity DbContext and its
    /// repositories.
    /// </summary>
    public class AbpIdentityEntityFrameworkCoreModule : AbpModule { }
}

namespace Volo.Abp.ObjectExtending
{
    public class AbpObjectExtendingModule : AbpModule { }
}

namespace Volo.Abp.OpenIddict
{
    public class AbpOpenIddictDomainSharedModule : AbpModule { }
    public class AbpOpenIddictDomainModule : AbpModule { }
}

namespace Volo.Abp.OpenIddict.EntityFrameworkCore
{
    public class AbpOpenIddictEntityFrameworkCoreModule : AbpModule { }
}

namespace Volo.Abp.PermissionManagement
{
    public class AbpPermissionManagementDomainSharedModule : AbpModule { }
    public class AbpPermissionManagementApplicationContractsModule : AbpModule { }
}

namespace Volo.Abp.PermissionManagement.Identity
{
    public class AbpPermissionManagementDomainIdentityModule : AbpModule { }
}

namespace Volo.Abp.PermissionManagement.OpenIddict
{
    public class AbpPermissionManagementDomainOpenIddictModule : AbpModule { }
}

namespace Volo.Abp.PermissionManagement.EntityFrameworkCore
{
    public class AbpPermissionManagementEntityFrameworkCoreModule : AbpModule { }
}

namespace Volo.Abp.SettingManagement
{
    public class AbpSettingManagementDomainSharedModule : AbpModule { }
    public class AbpSettingManagementDomainModule : AbpModule { }
    public class AbpSettingManagementApplicationContractsModule : AbpModule { }
}

namespace Volo.Abp.SettingManagement.EntityFrameworkCore
{
    public class AbpSettingManagementEntityFrameworkCoreModule : AbpModule { }
}

namespace Volo.Abp.TenantManagement
{
    public class AbpTenantManagementDomainSharedModule : AbpModule { }
    public class AbpTenantManagementDomainModule : AbpModule { }
    public class AbpTenantManagementApplicationContractsModule : AbpModule { }
}

namespace Volo.Abp.TenantManagement.EntityFrameworkCore
{
    public class AbpTenantManagementEntityFrameworkCoreModule : AbpModule { }
}
