/*
 * Tests that the app endpoints for addresses, capital and points logs, and the points account show
 * only the caller's own records. It also tests that the admin can page all points accounts.
 * UserAsync signs a user in by SMS and reads back the user's id, which the tests need to seed rows
 * owned by that user. Rows for other users are seeded alongside to prove that they are filtered
 * out.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.User;
using Xunit;

namespace Site.Tests;

public class UserRecordsTests : SiteTestBase
{
    public UserRecordsTests(SiteFixture fixture)
        : base(fixture)
    {
    }

    /// <summary>
    /// Returns the SMS token with the id parsed from current-user, so seeded rows can carry this
    /// UserId.
    /// </summary>
    private async Task<(string Token, Guid Id)> UserAsync(string phone)
    {
        var token = await SmsTokenAsync(phone);
        return (token, Guid.Parse((string)(await GetAsync("api/site/app/users/current-user", token))["id"]));
    }

    [Fact]
    public async Task Addresses_AreTheCallersOwn()
    {
        var (token, _) = await UserAsync("13900000060");
        var id = (string)(await PostAsync("api/site/app/user-addresses", new { name = "Li", address = "1 Road" }, token))["id"];
        await PutAsync($"api/site/app/user-addresses/{id}", new { name = "Li", address = "2 Road" }, token);
        Assert.Equal("2 Road", (string)(await GetAsync($"api/site/app/user-addresses/{id}", token))["address"]);
        Assert.Equal(id, (string)(await GetAsync("api/site/app/user-addresses/page", token))["items"]!.AsArray().Single()!["id"]);

        var (otherToken, _) = await UserAsync("13900000061");
        // Another user gets 403 for reading, updating and deleting this address, as if it did not
        // exist.
        await GetAsync($"api/site/app/user-addresses/{id}", otherToken, HttpStatusCode.Forbidden);
        await SendAsync(System.Net.Http.HttpMethod.Put, $"api/site/app/user-addresses/{id}", new { name = "X" }, HttpStatusCode.Forbidden, otherToken);
        await SendAsync(System.Net.Http.HttpMethod.Delete, $"api/site/app/user-addresses/{id}", null, HttpStatusCode.Forbidden, otherToken);
        // The other user's page holds none of the first user's addresses.
        Assert.Empty((await GetAsync("api/site/app/user-addresses/page", otherToken))["items"]!.AsArray());

        await DeleteAsync($"api/site/app/user-addresses/{id}", token);
        // After deletion the owner's own read also gets 403.
        await GetAsync($"api/site/app/user-addresses/{id}", token, HttpStatusCode.Forbidden);
    }

    [Fact]
    public async Task CapitalAndPointsLogs_AreTheCallersOwn_NewestFirst()
    {
        var (token, userId) = await UserAsync("13900000070");
        var now = DateTime.Now;
        // The caller's two logs of each kind are a day apart. The third log of each kind belongs
        // to a random user and must not appear.
        await SeedAsync(new UserCapitalLogs { UserId = userId, Amount = 1, CreationTime = now.AddDays(-1) }, new UserCapitalLogs { UserId = userId, Amount = 2, CreationTime = now },
            new UserCapitalLogs { UserId = Guid.NewGuid(), Amount = 3 }, new UserPointsLogs { UserId = userId, Points = 10, CreationTime = now.AddDays(-1) },
            new UserPointsLogs { UserId = userId, Points = 20, CreationTime = now }, new UserPointsLogs { UserId = Guid.NewGuid(), Points = 30 });

        // Newest first gives the amounts 2 then 1, and the points 20 then 10 below.
        Assert.Equal(new[] { 2m, 1m }, (await GetAsync("api/site/app/user-capital-logs/page", token))["items"]!.AsArray().Select(x => (decimal)x["amount"]));
        Assert.Equal(new[] { 20L, 10L }, (await GetAsync("api/site/app/user-points-logs/page", token))["items"]!.AsArray().Select(x => (long)x["points"]));
    }

    [Fact]
    public async Task PointsAccounts_TheCallersOwn_AndAllForTheAdmin()
    {
        var (token, userId) = await UserAsync("13900000080");
        // Before any account row exists, the caller reads 0 points and gets no error.
        Assert.Equal(0, (long)(await GetAsync("api/site/app/user-points-accounts/current-user", token))["points"]);
        await SeedAsync(new UserPointsAccounts { UserId = userId, Points = 42 });
        Assert.Equal(42, (long)(await GetAsync("api/site/app/user-points-accounts/current-user", token))["points"]);

        var page = await GetAsync($"api/site/admin/user-points-accounts/page?UserId={userId}");
        Assert.Equal(42, (long)page["items"]!.AsArray().Single()!["points"]);
        // A plain user's token on the admin route gets 403.
        await GetAsync("api/site/admin/user-points-accounts/page", token, HttpStatusCode.Forbidden);
    }
}
