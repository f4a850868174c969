// Stand-in for Volo.Abp.Users' CurrentUser and Volo.Abp.Security.Claims' ICurrentPrincipalAccessor
// (not served here): the signed-in user read from the claims of the current principal.
using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Security.Claims;

namespace Volo.Abp.Security.Claims
{
    public interface ICurrentPrincipalAccessor
    {
        ClaimsPrincipal Principal { get; }

        /// <summary>Acts as the given principal until the result is disposed.</summary>
        IDisposable Change(ClaimsPrincipal principal);
    }

    /// <summary>
    /// The principal set by Change when there is one, else the current request's user, else an
    /// anonymous principal.
    /// </summary>
    [ExposeServices(typeof(ICurrentPrincipalAccessor))]
    public class HttpContextCurrentPrincipalAccessor : ICurrentPrincipalAccessor, ISingletonDependency
    {
        private readonly AsyncLocal<ClaimsPrincipal?> _changed = new();
        private readonly IHttpContextAccessor _httpContextAccessor;

        public HttpContextCurrentPrincipalAccessor(IHttpContextAccessor httpContextAccessor) =>
            _httpContextAccessor = httpContextAccessor;

        public ClaimsPrincipal Principal =>
            _changed.Value ?? _httpContextAccessor.HttpContext?.User ?? new ClaimsPrincipal(new ClaimsIdentity());

        public IDisposable Change(ClaimsPrincipal principal)
        {
            var parent = _changed.Value;
            _changed.Value = principal;
            return new DisposeAction(() => _changed.Value = parent);
        }
    }

    /// <summary>ASP.NET Core's accessor of the current request, registered when nothing else is.</summary>
    [ExposeServices(typeof(IHttpContextAccessor))]
    [Dependency(TryRegister = true)]
    public class CurrentHttpContextAccessor : HttpContextAccessor, ISingletonDependency { }
}

namespace Volo.Abp.Users
{
    /// <summary>
    /// Claims read: NameIdentifier is the user id, Name the user name, each Role a role name.
    /// </summary>
    [ExposeServices(typeof(ICurrentUser))]
    public class CurrentUser : ICurrentUser, ITransientDependency
    {
        private readonly ICurrentPrincipalAccessor _principalAccessor;

        public CurrentUser(ICurrentPrincipalAccessor principalAccessor) => _principalAccessor = principalAccessor;

        private ClaimsPrincipal Principal => _principalAccessor.Principal;

        public Guid? Id => Guid.TryParse(Principal.FindFirst(ClaimTypes.NameIdentifier)?.Value, out var id) ? id : null;

        public string? UserName => Principal.FindFirst(ClaimTypes.Name)?.Value;

        public bool IsInRole(string roleName) => Principal.FindAll(ClaimTypes.Role).Any(c => c.Value == roleName);
    }
}
