// Stand-in for Volo.Abp.Identity (not served here): the user and role entities that the project's
// seeder, repositories and Work.Creator use, with their role links.
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;

namespace Volo.Abp.Identity;

public class IdentityUser : FullAuditedAggregateRoot<Guid>
{
    public string UserName { get; protected internal set; }
    public string NormalizedUserName { get; protected internal set; }
    public string Email { get; protected internal set; }
    public string? PasswordHash { get; protected internal set; }
    public bool ShouldChangePasswordOnNextLogin { get; protected set; }
    public ICollection<IdentityUserRole> Roles { get; protected set; } = new List<IdentityUserRole>();

    protected IdentityUser() { }

    public IdentityUser(Guid id, string userName, string email)
    {
        Id = id;
        UserName = userName;
        NormalizedUserName = userName.ToUpperInvariant();
        Email = email;
    }

    public void AddRole(Guid roleId)
    {
        if (!IsInRole(roleId)) Roles.Add(new IdentityUserRole(Id, roleId));
    }

    public bool IsInRole(Guid roleId) => Roles.Any(r => r.RoleId == roleId);

    public void SetShouldChangePasswordOnNextLogin(bool value) => ShouldChangePasswordOnNextLogin = value;
}

/// <summary>Links a user to a role; keyed by both ids (table AbpUserRoles).</summary>
public class IdentityUserRole
{
    public Guid UserId { get; protected set; }
    public Guid RoleId { get; protected set; }

    protected IdentityUserRole() { }

    public IdentityUserRole(Guid userId, Guid roleId)
    {
        UserId = userId;
        RoleId = roleId;
    }
}

public class IdentityRole : AggregateRoot<Guid>
{
    public string Name { get; protected set; }
    public string NormalizedName { get; protected set; }

    protected IdentityRole() { }

    public IdentityRole(Guid id, string name)
    {
        Id = id;
        Name = name;
        NormalizedName = name.ToUpperInvariant();
    }
}

// Entities that DispatcherDbContext declares sets of; nothing in the project reads their fields.
public class IdentityClaimType : AggregateRoot<Guid> { }
public class OrganizationUnit : FullAuditedAggregateRoot<Guid> { }
public class IdentitySecurityLog : AggregateRoot<Guid> { }
public class IdentityLinkUser : Entity<Guid> { }
public class IdentityUserDelegation : AggregateRoot<Guid> { }
