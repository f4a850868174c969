/*
 * Builds the ABP module tree from DispatcherWebModule, initializes it once the host is built and
 * shuts it down when the host stops. It maps Razor Pages, plus controllers that need an
 * authenticated user, and redirects the root to /Works.
 */
using Works.Dispatcher.Web;

var builder = WebApplication.CreateBuilder(args);
var abpApplication = await builder.Services.AddApplicationAsync<DispatcherWebModule>();

var app = builder.Build();
await abpApplication.InitializeAsync(app.Services);
app.Lifetime.ApplicationStopping.Register(() => abpApplication.Shutdown());

app.UseRouting();
app.UseAuthentication();
app.UseAuthorization();
app.MapGet("/", () => Results.Redirect("/Works"));
app.MapRazorPages();
app.MapControllers().RequireAuthorization();

await app.RunAsync();
