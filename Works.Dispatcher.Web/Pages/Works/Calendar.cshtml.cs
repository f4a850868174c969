/*
 * Razor page model for the calendar page, with no server-side logic.
 */
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Extensions.Logging;

namespace Works.Dispatcher.Web.Pages.Works;

public class Calendar : PageModel
{
    public void OnGet()
    {
    }
}
