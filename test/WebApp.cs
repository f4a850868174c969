using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Works.Dispatcher.Web;
using Xunit;

namespace Works.Dispatcher.Tests;

/// <summary>A file field of a posted form.</summary>
public record Upload(string FileName, string Text);

/// <summary>
/// The web application as its Program joins it, on the database whose ConnectionStrings__Default the
/// collection fixture set before any class fixture is made.
/// </summary>
public class WebApp : WebApplicationFactory<DispatcherWebModule>
{
    /// <summary>A client signed in through the login form; the response of the sign-in post comes with it.</summary>
    public async Task<(HttpClient Client, HttpResponseMessage Response)> SignInAsync(string user, string? password = null)
    {
        var client = CreateClient();
        password ??= user == "admin" ? Services.GetRequiredService<IConfiguration>()["AdminPassword"] : "12345";
        var response = await client.PostFormAsync("/Account/Login", ("UserName", user), ("Password", password!));
        return (client, response);
    }

    public async Task<HttpClient> ClientAsync(string user) => (await SignInAsync(user)).Client;
}

public static class WebForms
{
    /// <summary>Posts a multipart form with the antiforgery token that the sign-in page hands the current user.</summary>
    public static async Task<HttpResponseMessage> PostFormAsync(this HttpClient client, string url,
        params (string Name, object Value)[] fields)
    {
        var login = await client.GetStringAsync("/Account/Login");
        var token = Regex.Match(login, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
        var form = new MultipartFormDataContent { { new StringContent(token), "__RequestVerificationToken" } };
        foreach (var (name, value) in fields)
        {
            if (value is Upload file)
            {
                var content = new ByteArrayContent(Encoding.UTF8.GetBytes(file.Text));
                content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                form.Add(content, name, file.FileName);
            }
            else form.Add(new StringContent(value.ToString()!), name);
        }

        return await client.PostAsync(url, form);
    }

    public static async Task<string> ReadAsync(this HttpResponseMessage response)
    {
        Assert.True(response.IsSuccessStatusCode, $"{(int)response.StatusCode} {response.RequestMessage?.RequestUri}");
        return await response.Content.ReadAsStringAsync();
    }
}
