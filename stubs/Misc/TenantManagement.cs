// Stand-in for Volo.Abp.TenantManagement and its EntityFrameworkCore namespace (not served here):
// the tenant entities that DispatcherDbContext has sets of, and the mapping of their tables. The
// dispatcher runs single-tenant, so nothing reads them.
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Domain.Entities;

namespace Volo.Abp.TenantManagement
{
    public class Tenant : AggregateRoot<Guid>
    {
    }

    public class TenantConnectionString
    {
        public Guid TenantId { get; set; }
        public string Name { get; set; }
    }
}

namespace Volo.Abp.TenantManagement.EntityFrameworkCore
{
    public interface ITenantManagementDbContext
    {
        DbSet<Tenant> Tenants { get; }
        DbSet<TenantConnectionString> TenantConnectionStrings { get; }
    }

    public static class TenantManagementDbContextModelBuilderExtensions
    {
        public static void ConfigureTenantManagement(this ModelBuilder builder)
        {
            builder.Entity<Tenant>(b =>
            {
                b.HasMany<TenantConnectionString>().WithOne().HasForeignKey(c => c.TenantId);
            });
            builder.Entity<TenantConnectionString>(b =>
            {
                b.HasKey(c => new { c.TenantId, c.Name });
            });
        }
    }
}
