// Stand-in for the account module's sign-in (not served here): checks the stored password hash
// and issues the cookie whose claims (user id, user name, role names) CurrentUser reads.
using System.Security.Claims;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Volo.Abp.Domain.Repositories;
using IdentityRole = Volo.Abp.Identity.IdentityRole;
using IdentityUser = Volo.Abp.Identity.IdentityUser;
using IdentityUserStore = Volo.Abp.Identity.IdentityUserStore;

namespace Works.Dispatcher.Web.Pages.Account;

/// <summary>
/// A failed lookup or password check leaves this instance holding ErrorMessage for the page it
/// redisplays; a success replaces the request with a cookie sign-in and a redirect.
/// </summary>
public class LoginModel : PageModel
{
    private readonly IdentityUserStore _userStore;
    private readonly IRepository<IdentityRole, Guid> _roleRepository;
    private readonly IPasswordHasher<IdentityUser> _passwordHasher;

    public LoginModel(IdentityUserStore userStore, IRepository<IdentityRole, Guid> roleRepository,
        IPasswordHasher<IdentityUser> passwordHasher)
    {
        _userStore = userStore;
        _roleRepository = roleRepository;
        _passwordHasher = passwordHasher;
    }

    [BindProperty] public string? UserName { get; set; }
    [BindProperty] public string? Password { get; set; }
    [BindProperty(SupportsGet = true)] public string? ReturnUrl { get; set; }
    public string? ErrorMessage { get; set; }

    public void OnGet()
    {
    }

    public async Task<IActionResult> OnPostAsync()
    {
        // The store is searched by normalized name, so the input is trimmed and upper-cased with
        // the invariant culture: " alice " finds the user stored as ALICE. A blank or null name
        // skips the lookup, and the check below fails.
        var user = string.IsNullOrWhiteSpace(UserName)
            ? null
            : await _userStore.FindByNameAsync(UserName.Trim().ToUpperInvariant());
        // An unknown user, a user without a password hash and a wrong password all produce the
        // same message. A null password is checked as an empty string, and SuccessRehashNeeded
        // counts as a success here.
        if (user?.PasswordHash == null ||
            _passwordHasher.VerifyHashedPassword(user, user.PasswordHash, Password ?? "") == PasswordVerificationResult.Failed)
        {
            ErrorMessage = "Invalid user name or password.";
            return Page();
        }

        var claims = new List<Claim>
        {
            new(ClaimTypes.NameIdentifier, user.Id.ToString()),
            new(ClaimTypes.Name, user.UserName)
        };
        // Each role link costs one repository lookup, and a link whose role no longer exists adds
        // no claim.
        foreach (var userRole in user.Roles)
        {
            var role = await _roleRepository.FindAsync(userRole.RoleId);
            if (role != null) claims.Add(new Claim(ClaimTypes.Role, role.Name));
        }

        await HttpContext.SignInAsync(CookieAuthenticationDefaults.AuthenticationScheme,
            new ClaimsPrincipal(new ClaimsIdentity(claims, CookieAuthenticationDefaults.AuthenticationScheme)));
        // Only a local ReturnUrl is followed. An absolute URL to another host, or a null one,
        // falls back to /Works.
        return LocalRedirect(Url.IsLocalUrl(ReturnUrl) ? ReturnUrl! : "/Works");
    }
}
