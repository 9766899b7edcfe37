/*
 * Drives the site API over HTTP through the helpers of SiteTestBase: the admin and host routes for
 * advert spaces, adverts, applications, clients, client versions and navigations, and the public
 * and app routes that read them. Calls that give no token argument act as the admin. The public
 * routes are called with an empty token, and such a call to an app route gets 401. A missing or
 * unknown record, a parent that does not exist and a move that would make a cycle all come back as
 * 403, not 404 or 400. Records a test needs but cannot create through the API are put in place
 * with SeedAsync.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.Application;
using Xunit;

namespace Site.Tests;

public class AdvertAndApplicationTests : SiteTestBase
{
    public AdvertAndApplicationTests(SiteFixture fixture)
        : base(fixture)
    {
    }

    [Fact]
    public async Task AdvertSpacesAndAdverts_AdminCrud_AndTheAdvertsOfASpace()
    {
        var spaceId = await CrudAsync("api/site/admin/advert-spaces", new { name = "Banner", code = "home-banner" }, new { name = "Home banner", code = "home-banner" }, "Name=Banner");
        // The first advert is created with delete: true, so the later check that the space holds a
        // single advert only passes if that advert is gone.
        var advertId = await CrudAsync("api/site/admin/adverts", new { advertSpaceId = spaceId, title = "Sale" }, new { advertSpaceId = spaceId, title = "Big sale", link = "/sale" }, null, delete: true);
        // An advert whose space id matches no space is refused with 403.
        await SendAsync(System.Net.Http.HttpMethod.Post, "api/site/admin/adverts", new { advertSpaceId = Guid.NewGuid(), title = "Lost" }, HttpStatusCode.Forbidden);
        advertId = (string)(await PostAsync("api/site/admin/adverts", new { advertSpaceId = spaceId, title = "Kept" }))["id"];
        // After the delete above, the space must hold exactly the advert titled "Kept".
        Assert.Equal(advertId, (string)(await GetAsync($"api/site/admin/advert-spaces/adverts?AdvertSpaceId={spaceId}"))["items"]!.AsArray().Single()!["id"]);

        // Deleting a space answers with the deleted space, so its code can still be read. The next
        // line shows that its adverts go with it.
        Assert.Equal("home-banner", (string)(await DeleteAsync($"api/site/admin/advert-spaces/{spaceId}"))["code"]);
        await GetAsync($"api/site/admin/adverts/{advertId}", expected: HttpStatusCode.Forbidden);
    }

    [Fact]
    public async Task PublicAdvertSpace_ListsItsAdvertsInOrder_ByIdAndByCode()
    {
        var spaceId = (string)(await PostAsync("api/site/admin/advert-spaces", new { name = "Side", code = "side" }))["id"];
        // The advert with sort 2 is created first, so the expected order First, Second proves the
        // public list sorts by sort ascending and not by creation order.
        await PostAsync("api/site/admin/adverts", new { advertSpaceId = spaceId, title = "Second", sort = 2 });
        await PostAsync("api/site/admin/adverts", new { advertSpaceId = spaceId, title = "First", sort = 1 });

        var byId = await GetAsync($"api/site/public/advert-spaces/adverts?Id={spaceId}", token: string.Empty);
        Assert.Equal(new[] { "First", "Second" }, byId["adverts"]!.AsArray().Select(x => (string)x["title"]));
        Assert.Equal(spaceId, (string)(await GetAsync("api/site/public/advert-spaces/adverts-code?Code=side", token: string.Empty))["id"]);
        // An unknown space code gives 403, not an empty list.
        await GetAsync("api/site/public/advert-spaces/adverts-code?Code=none", token: string.Empty, expected: HttpStatusCode.Forbidden);
    }

    [Fact]
    public async Task ApplicationsAndClients_AdminCrud_AndPublicClient()
    {
        var applicationId = await CrudAsync("api/site/admin/applications", new { name = "Mall", code = "mall" }, new { name = "Mall 2", code = "mall" }, "Name=Mall");
        var clientId = await CrudAsync("api/site/admin/application-clients", new { applicationId, name = "Android", code = "android" },
            new { applicationId, name = "Android app", code = "android" }, $"ApplicationId={applicationId}");
        // The public read returns the name set by the update, "Android app", so the update is
        // stored. The read needs no token.
        Assert.Equal("Android app", (string)(await GetAsync($"api/site/public/application-clients/{clientId}", token: string.Empty))["name"]);
    }

    [Fact]
    public async Task ClientVersions_AdminCrud_AndPublicNewest()
    {
        // No client with this random id exists, yet its versions are accepted, unlike adverts in
        // an unknown space.
        var clientId = Guid.NewGuid();
        await CrudAsync("api/site/admin/application-client-versions", new { applicationClientId = clientId, version = "0.9", versionCode = 9 },
            new { applicationClientId = clientId, version = "0.9.1", versionCode = 9 }, $"ApplicationClientId={clientId}", delete: true);
        await PostAsync("api/site/admin/application-client-versions", new { applicationClientId = clientId, version = "1.2", versionCode = 12 });
        await PostAsync("api/site/admin/application-client-versions", new { applicationClientId = clientId, version = "1.10", versionCode = 110 });
        // Newest is chosen by versionCode and not by the version string: ordinal text comparison
        // would rank "1.2" above "1.10", but 110 > 12 picks "1.10".
        Assert.Equal("1.10", (string)(await GetAsync($"api/site/public/application-client-versions/{clientId}", token: string.Empty))["version"]);
        // A client with no versions gives 403.
        await GetAsync($"api/site/public/application-client-versions/{Guid.NewGuid()}", token: string.Empty, expected: HttpStatusCode.Forbidden);
    }

    [Fact]
    public async Task ClientAgreements_ReadByIdAndByCode()
    {
        var agreement = new ApplicationClientAgreements { Id = Guid.NewGuid(), ApplicationClientId = Guid.NewGuid(), Code = "privacy", Title = "Privacy" };
        // Both agreements share the code "privacy" under different client ids, so the by-code
        // lookup must also filter on ApplicationClientId to return the first one.
        await SeedAsync(agreement, new ApplicationClientAgreements { ApplicationClientId = Guid.NewGuid(), Code = "privacy", Title = "Other" });

        Assert.Equal("Privacy", (string)(await GetAsync($"api/site/public/application-client-agreements/{agreement.Id}", token: string.Empty))["title"]);
        var byCode = await GetAsync($"api/site/public/application-client-agreements/code?ApplicationClientId={agreement.ApplicationClientId}&Code=privacy", token: string.Empty);
        Assert.Equal(agreement.Id.ToString(), (string)byCode["id"]);
    }

    [Fact]
    public async Task SiteNavigations_AdminCrud_ListAndPublicPage()
    {
        var siteId = (string)(await PostAsync("api/site/admin/sites", new { name = "Nav site" }))["id"];
        // The update body has no siteId, yet the next line still finds the navigation under its
        // site, so an update keeps the site it was created with.
        var id = await CrudAsync("api/site/admin/navigations", new { siteId, name = "Home", url = "/" }, new { name = "Start", url = "/start" }, $"SiteId={siteId}");
        Assert.Equal(siteId, (string)(await GetAsync($"api/site/admin/navigations/{id}"))["siteId"]);
        // The admin list answers with a bare array, while the public page wraps its rows in items.
        Assert.Equal(id, (string)(await GetAsync($"api/site/admin/navigations/list?SiteId={siteId}"))!.AsArray().Single()!["id"]);
        Assert.Equal(id, (string)(await GetAsync($"api/site/public/navigations/page?SiteId={siteId}", token: string.Empty))["items"]!.AsArray().Single()!["id"]);
        // A navigation for a site that does not exist is refused with 403.
        await SendAsync(System.Net.Http.HttpMethod.Post, "api/site/admin/navigations", new { siteId = Guid.NewGuid(), name = "Lost" }, HttpStatusCode.Forbidden);
        await DeleteAsync($"api/site/admin/navigations/{id}");
        Assert.Empty((await GetAsync($"api/site/admin/navigations/list?SiteId={siteId}"))!.AsArray());
    }

    [Fact]
    public async Task HostNavigations_AreTheHostsOwn()
    {
        // The host create is given a random siteId and the host update none. Every host navigation
        // listed below has a null siteId.
        var id = await CrudAsync("api/site/host/navigations", new { name = "Host home", siteId = Guid.NewGuid() }, new { name = "Host start" }, "Name=Host", delete: true);
        var kept = (string)(await PostAsync("api/site/host/navigations", new { name = "Host kept" }))["id"];
        var list = (await GetAsync("api/site/host/navigations/list"))!.AsArray();
        Assert.Contains(list, x => (string)x["id"] == kept);
        // This holds for every row, including rows left by other tests.
        Assert.All(list, x => Assert.Null((string)x["siteId"]));
    }

    [Fact]
    public async Task MovedNavigation_ShowsUnderItsNewParent_AndNeverUnderItself()
    {
        var first = (string)(await PostAsync("api/site/host/navigations", new { name = "Move A" }))["id"];
        var second = (string)(await PostAsync("api/site/host/navigations", new { name = "Move B" }))["id"];
        var child = (string)(await PostAsync("api/site/host/navigations", new { name = "Move child", parentId = first }))["id"];

        // The parent change answers with the whole list, and the moved row already shows its new
        // parent there.
        var list = await PutAsync($"api/site/host/navigations/parent/{child}", new { parentId = second });
        Assert.Equal(second, (string)list!.AsArray().Single(x => (string)x["id"] == child)!["parentId"]);
        Assert.Equal(second, (string)(await GetAsync("api/site/host/navigations/list"))!.AsArray().Single(x => (string)x["id"] == child)!["parentId"]);
        // The child now sits under second, so putting second under child would make a cycle. The
        // move is refused with 403.
        await SendAsync(System.Net.Http.HttpMethod.Put, $"api/site/host/navigations/parent/{second}", new { parentId = child }, HttpStatusCode.Forbidden);
        // Naming a navigation as its own parent is not refused: the update succeeds and the stored
        // parentId is null.
        Assert.Null((string)(await PutAsync($"api/site/host/navigations/{first}", new { name = "Move A", parentId = first }))["parentId"]);
    }

    [Fact]
    public async Task Payments_PageForASignedInUser()
    {
        await SeedAsync(new Payments { Name = "WeChat Pay", Code = "wechat", Sort = 1 });
        var userToken = await SmsTokenAsync("13900000002");
        Assert.Contains((await GetAsync("api/site/app/payments/page", userToken))["items"]!.AsArray(), x => (string)x["code"] == "wechat");
        // Without a token the app route answers 401, not the 403 that a missing record gives.
        await GetAsync("api/site/app/payments/page", token: string.Empty, expected: HttpStatusCode.Unauthorized);
    }
}
