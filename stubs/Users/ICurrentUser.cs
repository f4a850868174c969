// Stand-in for Volo.Abp.Users (not served here): the signed-in user as the code reads it; the
// claims-based CurrentUser implements it.
namespace Volo.Abp.Users;

public interface ICurrentUser
{
    Guid? Id { get; }
    string? UserName { get; }
    bool IsInRole(string roleName);
}
