// Stand-in for Volo.Abp.Identity.EntityFrameworkCore (not served here): the identity sets that
// DispatcherDbContext implements and the ConfigureIdentity() call that maps their tables.
using Microsoft.EntityFrameworkCore;

namespace Volo.Abp.Identity.EntityFrameworkCore;

public interface IIdentityDbContext
{
    DbSet<IdentityUser> Users { get; }
    DbSet<IdentityRole> Roles { get; }
    DbSet<IdentityClaimType> ClaimTypes { get; }
    DbSet<OrganizationUnit> OrganizationUnits { get; }
    DbSet<IdentitySecurityLog> SecurityLogs { get; }
    DbSet<IdentityLinkUser> LinkUsers { get; }
    DbSet<IdentityUserDelegation> UserDelegations { get; }
}

public static class IdentityDbContextModelBuilderExtensions
{
    public static void ConfigureIdentity(this ModelBuilder builder)
    {
        builder.Entity<IdentityUser>(b =>
        {
            b.ToTable("AbpUsers");
            b.HasIndex(u => u.NormalizedUserName);
            b.HasMany(u => u.Roles).WithOne().HasForeignKey(r => r.UserId).IsRequired();
            // Users always come with their role links: the contractor lookups filter them in memory.
            b.Navigation(u => u.Roles).AutoInclude();
        });
        builder.Entity<IdentityRole>(b =>
        {
            b.ToTable("AbpRoles");
            b.HasIndex(r => r.NormalizedName);
        });
        builder.Entity<IdentityUserRole>(b =>
        {
            b.ToTable("AbpUserRoles");
            b.HasKey(r => new { r.UserId, r.RoleId });
            b.HasOne<IdentityRole>().WithMany().HasForeignKey(r => r.RoleId).IsRequired();
        });
        builder.Entity<OrganizationUnit>().ToTable("AbpOrganizationUnits");
    }
}
