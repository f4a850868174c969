// Stand-in for the EntityFrameworkCore namespaces of Volo.Abp's permission, setting, background
// job, audit log, OpenIddict and feature modules (not served here): their ConfigureXxx() model
// calls. Nothing here uses these modules' tables, so they map nothing.
using Microsoft.EntityFrameworkCore;

namespace Volo.Abp.PermissionManagement.EntityFrameworkCore
{
    public static class PermissionManagementDbContextModelBuilderExtensions
    {
        public static void ConfigurePermissionManagement(this ModelBuilder builder) { }
    }
}

namespace Volo.Abp.SettingManagement.EntityFrameworkCore
{
    public static class SettingManagementDbContextModelBuilderExtensions
    {
        public static void ConfigureSettingManagement(this ModelBuilder builder) { }
    }
}

namespace Volo.Abp.BackgroundJobs.EntityFrameworkCore
{
    public static class BackgroundJobsDbContextModelBuilderExtensions
    {
        public static void ConfigureBackgroundJobs(this ModelBuilder builder) { }
    }
}

namespace Volo.Abp.AuditLogging.EntityFrameworkCore
{
    public static class AuditLoggingDbContextModelBuilderExtensions
    {
        public static void ConfigureAuditLogging(this ModelBuilder builder) { }
    }
}

namespace Volo.Abp.OpenIddict.EntityFrameworkCore
{
    public static class OpenIddictDbContextModelBuilderExtensions
    {
        public static void ConfigureOpenIddict(this ModelBuilder builder) { }
    }
}

namespace Volo.Abp.FeatureManagement.EntityFrameworkCore
{
    public static class FeatureManagementDbContextModelBuilderExtensions
    {
        public static void ConfigureFeatureManagement(this ModelBuilder builder) { }
    }
}
