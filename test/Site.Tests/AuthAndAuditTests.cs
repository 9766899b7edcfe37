/*
 * Signs in through the token endpoint with the phone-and-password grant and checks the audit log
 * page. A call made with the admin token is looked up by its method, URL and exception flag, and
 * its entry must name the admin user, its 403 status and the exception. The page itself needs the
 * admin role: an anonymous call gets 401 and a user signed in by SMS gets 403.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace Site.Tests;

public class AuthAndAuditTests : SiteTestBase
{
    public AuthAndAuditTests(SiteFixture fixture)
        : base(fixture)
    {
    }

    [Fact]
    public async Task PhonePasswordGrant_SignsInTheSeededAdmin_AndRefusesBadCredentials()
    {
        var token = await TokenAsync(HttpStatusCode.OK, ("grant_type", "PhonePasswrodGrantType"), ("phone", AdminPhone), ("password", AdminPassword));
        Assert.False(string.IsNullOrEmpty((string)token["access_token"]));

        // An empty password gets a message of its own with 400. A wrong password and an unknown
        // phone share one message.
        var empty = await TokenAsync(HttpStatusCode.BadRequest, ("grant_type", "PhonePasswrodGrantType"), ("phone", AdminPhone), ("password", ""));
        Assert.Equal("手机号和密码不能为空", (string)empty["error"]);
        var wrong = await TokenAsync(HttpStatusCode.BadRequest, ("grant_type", "PhonePasswrodGrantType"), ("phone", AdminPhone), ("password", "wrong"));
        Assert.Equal("登录失败！", (string)wrong["error"]);
        var unknown = await TokenAsync(HttpStatusCode.BadRequest, ("grant_type", "PhonePasswrodGrantType"), ("phone", "10000000000"), ("password", AdminPassword));
        Assert.Equal("登录失败！", (string)unknown["error"]);
    }

    [Fact]
    public async Task AuditLogPage_ListsTheCallsWithFilters_ForTheAdminOnly()
    {
        await GetAsync("api/system/admin/audit-logs/page", token: string.Empty, expected: HttpStatusCode.Unauthorized);
        // The brand id matches no brand, so this admin call fails with 403. The audit query below
        // looks for this exact call.
        await GetAsync("api/site/admin/brands/00000000-0000-0000-0000-000000000001", expected: HttpStatusCode.Forbidden);

        var page = await GetAsync("api/system/admin/audit-logs/page?PageIndex=1&PageSize=10&HttpMethod=GET&Url=/api/site/admin/brands/00000000-0000-0000-0000-000000000001&HasException=true");
        // The check is at least 1 rather than exactly 1, so earlier matching entries still pass.
        Assert.True((long)page["totalCount"] >= 1);
        var log = page["items"]![0]!;
        Assert.Equal("admin", (string)log["userName"]);
        Assert.Equal(403, (int)log["httpStatusCode"]);
        Assert.Contains("UserFriendlyException", (string)log["exceptions"]);
        // EndTime is the last second of today in the sortable format, yyyy-MM-ddTHH:mm:ss at
        // 23:59:59.
        Assert.True((long)(await GetAsync($"api/system/admin/audit-logs/page?EndTime={DateTime.Today.AddDays(1).AddSeconds(-1):s}"))["totalCount"] >= 1);
        // HasException=false must leave only entries with no exceptions.
        Assert.All((await GetAsync("api/system/admin/audit-logs/page?PageSize=50&HasException=false"))["items"]!.AsArray(), x => Assert.Null((string)x["exceptions"]));

        var userToken = await SmsTokenAsync("13900000001");
        await GetAsync("api/system/admin/audit-logs/page", token: userToken, expected: HttpStatusCode.Forbidden);
        // An SMS token for the admin's phone may read the page, so that sign-in gets the admin
        // role.
        await GetAsync("api/system/admin/audit-logs/page", token: await SmsTokenAsync(AdminPhone));
    }
}
