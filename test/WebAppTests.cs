/*
 * Runs the web application through WebApp's HTTP clients to check sign-in, sign-out and the works
 * pages. Redirects are followed, so each test reads the final path from the response's request
 * message. The last test reads the seeded works straight from the database and expects the
 * rendered list and detail page to show them.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Works.Dispatcher.EntityFrameworkCore;
using Works.Dispatcher.Works;
using Xunit;

namespace Works.Dispatcher.Tests;

// Through the web application: sign-in stand-in, the works list and a work's detail page.
[Collection(DispatcherCollection.Name)]
public class WebAppTests(DispatcherFixture fixture, WebApp web) : IClassFixture<WebApp>
{
    [Theory]
    [InlineData("admin")]
    [InlineData("TestContractor1")]
    public async Task Signs_in_and_out(string user)
    {
        // A successful sign-in ends on /Works with the user's name shown, compared without regard
        // to case.
        var (client, response) = await web.SignInAsync(user);
        var page = await response.ReadAsync();
        Assert.Equal("/Works", response.RequestMessage!.RequestUri!.AbsolutePath);
        Assert.Contains($"<span id=\"current-user\">{user}</span>", page, StringComparison.OrdinalIgnoreCase);

        // After logout, requesting /Works itself redirects to the login page.
        response = await client.GetAsync("/Account/Logout");
        Assert.Equal("/Account/Login", response.RequestMessage!.RequestUri!.AbsolutePath);
        response = await client.GetAsync("/Works");
        Assert.Equal("/Account/Login", response.RequestMessage!.RequestUri!.AbsolutePath);
    }

    [Fact]
    public async Task A_wrong_password_is_refused_with_its_message()
    {
        // A wrong password leaves the client on the login page with the error message and without
        // access to the archive.
        var (client, response) = await web.SignInAsync("admin", "wrong");
        Assert.Contains("Invalid user name or password.", await response.ReadAsync());
        Assert.Equal("/Account/Login", response.RequestMessage!.RequestUri!.AbsolutePath);
        response = await client.GetAsync("/Works/WorkArchived");
        Assert.Equal("/Account/Login", response.RequestMessage!.RequestUri!.AbsolutePath);
    }

    [Fact]
    public async Task Works_lists_the_seeded_works_and_a_detail_page_opens()
    {
        List<Work> seeded;
        using (var scope = fixture.App.ServiceProvider.CreateScope())
            seeded = await scope.ServiceProvider.GetRequiredService<DispatcherDbContext>().Works.Include(x => x.WorkStatus)
                .Where(x => x.WorkContent!.StartsWith("Test ") && x.WorkLocation.Address.StartsWith("Test Address")).ToListAsync();
        // Only works that are not Completed, Cancel or Paid are expected on the main list.
        var listed = seeded.Where(x => x.WorkStatus.WorkType is not (WorkType.Completed or WorkType.Cancel or WorkType.Paid)).ToList();
        Assert.NotEmpty(listed);

        var client = await web.ClientAsync("admin");
        // Each expected work appears as a link to its detail page, labelled with its order id.
        var page = await client.GetStringAsync("/Works?Filter=Test%20Address");
        Assert.All(listed, w => Assert.Contains($"WorkDetail?id={w.Id}\">{w.OrderId}</a>", page));

        var detail = await client.GetStringAsync($"/Works/WorkDetail?id={listed[0].Id}");
        // For admin, the detail page shows the seeded comment and the contractor selector.
        Assert.Contains($"<h1>Work {listed[0].OrderId}</h1>", detail);
        Assert.Contains("Comment 1", detail);
        Assert.Contains("Select Contractor", detail);
    }
}
