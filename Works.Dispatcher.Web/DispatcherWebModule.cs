using Microsoft.AspNetCore.Authentication.Cookies;
using Volo.Abp.Modularity;
using Works.Dispatcher.Controllers;
using Works.Dispatcher.EntityFrameworkCore;

namespace Works.Dispatcher.Web;

[DependsOn(
    typeof(DispatcherApplicationModule),
    typeof(DispatcherEntityFrameworkCoreModule)
)]
public class DispatcherWebModule : AbpModule
{
    /// <summary>
    /// Razor Pages of this project, FileController of the HttpApi part, and the sign-in cookie
    /// that the pages under /Works require.
    /// </summary>
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddRazorPages(options => options.Conventions.AuthorizeFolder("/Works"));
        context.Services.AddControllersWithViews()
            .AddApplicationPart(typeof(FileController).Assembly);
        context.Services.AddAuthentication(CookieAuthenticationDefaults.AuthenticationScheme)
            .AddCookie(options =>
            {
                options.LoginPath = "/Account/Login";
                options.LogoutPath = "/Account/Logout";
            });
        context.Services.AddAuthorization();
    }
}
