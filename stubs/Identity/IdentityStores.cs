// Stand-in for Volo.Abp.Identity (not served here): the user and role stores that the seeder and
// the contractor repository call, the password hasher they use and the admin user's seed.
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;

namespace Volo.Abp.Identity;

public class IdentityUserStore : ITransientDependency
{
    private readonly IRepository<IdentityUser, Guid> _users;

    public IdentityUserStore(IRepository<IdentityUser, Guid> users) => _users = users;

    public async Task<IdentityUser?> FindByNameAsync(string normalizedUserName) =>
        (await _users.GetListAsync(u => u.NormalizedUserName == normalizedUserName, includeDetails: true)).FirstOrDefault();

    public Task CreateAsync(IdentityUser user) => _users.InsertAsync(user, autoSave: true);

    public Task UpdateAsync(IdentityUser user) => _users.UpdateAsync(user, autoSave: true);

    /// <summary>Sets the hash on the entity only; it is stored by the next create or update.</summary>
    public Task SetPasswordHashAsync(IdentityUser user, string passwordHash)
    {
        user.PasswordHash = passwordHash;
        return Task.CompletedTask;
    }
}

public class IdentityRoleStore : ITransientDependency
{
    private readonly IRepository<IdentityRole, Guid> _roles;

    public IdentityRoleStore(IRepository<IdentityRole, Guid> roles) => _roles = roles;

    public async Task<IdentityRole?> FindByNameAsync(string normalizedName) =>
        (await _roles.GetListAsync(r => r.NormalizedName == normalizedName)).FirstOrDefault();

    public Task CreateAsync(IdentityRole role) => _roles.InsertAsync(role, autoSave: true);
}

/// <summary>ASP.NET Core's PasswordHasher, registered as IPasswordHasher&lt;IdentityUser&gt;.</summary>
[ExposeServices(typeof(IPasswordHasher<IdentityUser>))]
public class IdentityUserPasswordHasher : PasswordHasher<IdentityUser>, ITransientDependency
{
    public IdentityUserPasswordHasher(IOptions<PasswordHasherOptions> options) : base(options) { }
}

/// <summary>
/// Makes role "admin" and user "admin" in it, with the password of configuration key
/// "AdminPassword", when they do not exist yet. Its module comes before the project's, so the
/// project's seeder finds the admin user.
/// </summary>
public class IdentityAdminDataSeedContributor : IDataSeedContributor, ITransientDependency
{
    private readonly IdentityUserStore _userStore;
    private readonly IdentityRoleStore _roleStore;
    private readonly IPasswordHasher<IdentityUser> _passwordHasher;
    private readonly IConfiguration _configuration;

    public IdentityAdminDataSeedContributor(IdentityUserStore userStore, IdentityRoleStore roleStore,
        IPasswordHasher<IdentityUser> passwordHasher, IConfiguration configuration)
    {
        _userStore = userStore;
        _roleStore = roleStore;
        _passwordHasher = passwordHasher;
        _configuration = configuration;
    }

    public async Task SeedAsync(DataSeedContext context)
    {
        var role = await _roleStore.FindByNameAsync("ADMIN");
        if (role == null)
        {
            role = new IdentityRole(Guid.NewGuid(), "admin");
            await _roleStore.CreateAsync(role);
        }

        if (await _userStore.FindByNameAsync("ADMIN") != null) return;
        var password = _configuration["AdminPassword"];
        if (string.IsNullOrEmpty(password))
            throw new InvalidOperationException("Configuration key AdminPassword is not set: the admin user needs a password.");
        var admin = new IdentityUser(Guid.NewGuid(), "admin", "admin@localhost");
        admin.AddRole(role.Id);
        await _userStore.SetPasswordHashAsync(admin, _passwordHasher.HashPassword(admin, password));
        await _userStore.CreateAsync(admin);
    }
}
