/*
 * Runs the site in-process over HTTP for xunit tests, on a SQLite file of its own, and keeps what
 * the SMS sender logs so tests can read the verification codes it texts. One SiteFixture is shared
 * by every test class in the "Site" collection. SiteTestBase sends requests through it: token
 * requests, an admin token fetched once and reused, calls that carry the admin's bearer token by
 * default, rows written straight to the database, and a create-read-update-delete round trip. Each
 * status check puts the response body in its failure message.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using Xunit;

namespace Site.Tests;

/// <summary>The program over HTTP, on its own SQLite file; the SMS stand-in's log lines are kept.</summary>
public class SiteFixture : WebApplicationFactory<Program>, ILoggerProvider, ILogger
{
    public readonly ConcurrentQueue<string> SmsLog = new();

    public SiteFixture()
    {
        // The connection string is set before the host is built, so configuration picks it up; a
        // new GUID per fixture gives every run a fresh database file in the temp folder.
        Environment.SetEnvironmentVariable("ConnectionStrings__Default", $"Data Source={Path.Combine(Path.GetTempPath(), $"site-tests-{Guid.NewGuid():N}.db")}");
        Environment.SetEnvironmentVariable("Abp__Telemetry__IsEnabled", "false");
    }

    protected override void ConfigureWebHost(Microsoft.AspNetCore.Hosting.IWebHostBuilder builder)
    {
        // Registers the fixture itself as a logger provider, so every logger category the program
        // asks for goes through CreateLogger below.
        builder.ConfigureServices(services => services.AddSingleton<ILoggerProvider>(this));
    }

    /// <summary>
    /// Only categories ending in "SmsSender" are kept, such as the one of
    /// ILogger&lt;LoggingSmsSender&gt;, which is its full type name; every other category gets a
    /// logger that drops everything.
    /// </summary>
    ILogger ILoggerProvider.CreateLogger(string categoryName) => categoryName.EndsWith("SmsSender") ? this : Microsoft.Extensions.Logging.Abstractions.NullLogger.Instance;

    IDisposable ILogger.BeginScope<TState>(TState state) => null;

    bool ILogger.IsEnabled(LogLevel logLevel) => true;

    /// <summary>
    /// Each entry is formatted and queued. With LoggingSmsSender's template a line reads "SMS to
    /// {phone}: {text}", which is what SendSmsCodeAsync searches. The queue is concurrent because
    /// requests may log on different threads.
    /// </summary>
    void ILogger.Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter) => SmsLog.Enqueue(formatter(state, exception));
}

[CollectionDefinition("Site")]
public class SiteCollection : ICollectionFixture<SiteFixture>
{
}

[Collection("Site")]
public abstract class SiteTestBase
{
    protected const string AdminPhone = "13800000000";

    protected const string AdminPassword = "1q2w3E*";

    protected readonly SiteFixture Fixture;

    protected readonly HttpClient Client;

    /// <summary>
    /// Static, so the admin token is fetched by the first test that needs it and then shared by
    /// every test in the process, even though a new test class instance is made for each test.
    /// </summary>
    private static string _adminToken;

    protected SiteTestBase(SiteFixture fixture)
    {
        Fixture = fixture;
        Client = fixture.CreateClient();
    }

    /// <summary>POST /connect/token with the form; the answer's JSON, its status checked.</summary>
    protected async Task<JsonNode> TokenAsync(HttpStatusCode expected, params (string Key, string Value)[] form)
    {
        // ToDictionary throws if the same form key is passed twice.
        var response = await Client.PostAsync("/connect/token", new FormUrlEncodedContent(form.ToDictionary(x => x.Key, x => x.Value)));
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(expected == response.StatusCode, $"token: {(int)response.StatusCode} {text}");
        return JsonNode.Parse(text);
    }

    protected async Task<string> AdminTokenAsync()
    {
        // The grant_type string must equal a grant's Name exactly, since TokenController picks the
        // grant by that comparison.
        return _adminToken ??= (string)(await TokenAsync(HttpStatusCode.OK, ("grant_type", "PhonePasswrodGrantType"), ("phone", AdminPhone), ("password", AdminPassword)))["access_token"];
    }

    /// <summary>Texts a code to the phone and signs in with it (making the user when it is new).</summary>
    protected async Task<string> SmsTokenAsync(string phone, string inviter = null)
    {
        var code = await SendSmsCodeAsync(phone);
        // An empty inviter is sent rather than left out; CreateUserAsync links users only when the
        // inviter parses as the Guid of an existing user, so an empty one links nothing.
        var token = await TokenAsync(HttpStatusCode.OK, ("grant_type", "SMSGrantType"), ("phone", phone), ("code", code), ("inviter", inviter ?? string.Empty));
        return (string)token["access_token"];
    }

    /// <summary>Asks for a verification code and reads it from the SMS stand-in's log.</summary>
    protected async Task<string> SendSmsCodeAsync(string phone)
    {
        // An empty token makes the request anonymous, since SendAsync then adds no Authorization
        // header.
        await SendAsync(HttpMethod.Post, "api/site/public/sms/verification-code", new { phoneNumber = phone }, token: string.Empty);
        // The last log line naming the phone is used, so an older code for the same phone is
        // skipped. Last throws when no line names the phone, and a line the pattern does not match
        // gives an empty code.
        return Regex.Match(Fixture.SmsLog.Last(x => x.Contains(phone)), @"验证码是(\d{6})").Groups[1].Value;
    }

    /// <summary>Sends the request (as the admin unless token is given, anonymous when it is empty) and checks its status.</summary>
    protected async Task<JsonNode> SendAsync(HttpMethod method, string url, object body = null, HttpStatusCode expected = HttpStatusCode.OK, string token = null)
    {
        var request = new HttpRequestMessage(method, url) { Content = body == null ? null : JsonContent.Create(body) };
        // Only null falls back to the admin token; an empty string stays empty and skips the
        // header below.
        token ??= await AdminTokenAsync();
        if (token.Length > 0)
        {
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        }

        var response = await Client.SendAsync(request);
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(expected == response.StatusCode, $"{method} {url}: {(int)response.StatusCode} {text}");
        // An empty body gives null. A text/plain answer is wrapped as a JSON string because it is
        // not valid JSON; anything else is parsed.
        return text.Length == 0 ? null : response.Content.Headers.ContentType?.MediaType == "text/plain" ? JsonValue.Create(text) : JsonNode.Parse(text);
    }

    protected Task<JsonNode> GetAsync(string url, string token = null, HttpStatusCode expected = HttpStatusCode.OK) => SendAsync(HttpMethod.Get, url, null, expected, token);

    protected Task<JsonNode> PostAsync(string url, object body, string token = null) => SendAsync(HttpMethod.Post, url, body, HttpStatusCode.OK, token);

    protected Task<JsonNode> PutAsync(string url, object body, string token = null) => SendAsync(HttpMethod.Put, url, body, HttpStatusCode.OK, token);

    protected Task<JsonNode> DeleteAsync(string url, string token = null) => SendAsync(HttpMethod.Delete, url, null, HttpStatusCode.OK, token);

    /// <summary>Adds rows that no route writes, straight to the program's database.</summary>
    protected async Task SeedAsync(params object[] rows)
    {
        // A scope of its own, so the scoped DbContext is disposed once the rows are saved.
        using var scope = Fixture.Services.CreateScope();
        var dbContext = scope.ServiceProvider.GetRequiredService<SiteDbContext>();
        dbContext.AddRange(rows);
        await dbContext.SaveChangesAsync();
    }

    /// <summary>
    /// The admin CRUD job of one resource: create, read back by id and in the page found by
    /// pageQuery (where the resource has a page), update, and (with delete) delete, after which the id is not found.
    /// </summary>
    protected async Task<string> CrudAsync(string url, object create, object update, string pageQuery, bool delete = false)
    {
        var id = (string)(await PostAsync(url, create))["id"];
        Assert.Equal(id, (string)(await GetAsync($"{url}/{id}"))["id"]);
        if (pageQuery != null)
        {
            Assert.Contains((await GetAsync($"{url}/page?{pageQuery}"))["items"]!.AsArray(), x => (string)x["id"] == id);
        }

        Assert.Equal(id, (string)(await PutAsync($"{url}/{id}", update))["id"]);
        var read = await GetAsync($"{url}/{id}");
        // The keys of update are looked up in the answer exactly as they are serialized, so they
        // must be spelled as the API spells them; values are compared as strings.
        foreach (var property in JsonSerializer.SerializeToNode(update)!.AsObject())
        {
            Assert.Equal(property.Value!.ToString(), read[property.Key]!.ToString());
        }

        if (delete)
        {
            await DeleteAsync($"{url}/{id}");
            // The read after delete is expected to fail with 403, the status AbpExceptionFilter
            // gives a UserFriendlyException.
            await GetAsync($"{url}/{id}", expected: HttpStatusCode.Forbidden);
        }

        return id;
    }
}
