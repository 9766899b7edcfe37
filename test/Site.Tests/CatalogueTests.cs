/*
 * Integration tests for the catalogue endpoints of the site API. Most tests write through an admin
 * route and read the result back through the matching public route. Calls with no token argument
 * run as the admin, and an empty token makes the call anonymous. CrudAsync takes a route, a create
 * body, an update body and a page query, and returns the created id. Passing delete: true is used
 * only for records the test does not touch again.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.Common;
using Xunit;

namespace Site.Tests;

public class CatalogueTests : SiteTestBase
{
    public CatalogueTests(SiteFixture fixture)
        : base(fixture)
    {
    }

    [Fact]
    public async Task Brands_AdminCrud_AndPublicReadsAnonymously()
    {
        // The public read sees "Brand B", so the update CrudAsync made has been stored before this
        // read.
        var id = await CrudAsync("api/site/admin/brands", new { name = "Brand A", sort = 2 }, new { name = "Brand B", logo = "b.png" }, "Name=Brand%20A");
        Assert.Equal("Brand B", (string)(await GetAsync($"api/site/public/brands/{id}", token: string.Empty))["name"]);
        var page = await GetAsync("api/site/public/brands/page?Name=Brand%20B&PageSize=5", token: string.Empty);
        // Paging by the new name with a page size of 5 must put this brand first.
        Assert.Equal(id, (string)page["items"]![0]!["id"]);
        await DeleteAsync($"api/site/admin/brands/{id}");
        // A deleted brand reads like any missing id: 403 Forbidden with no 404, as the NotFound
        // test at the end of this class shows.
        await GetAsync($"api/site/public/brands/{id}", token: string.Empty, expected: HttpStatusCode.Forbidden);
    }

    [Fact]
    public async Task Categories_AdminCrud_AndPublicPageOfAParent()
    {
        var parentId = await CrudAsync("api/site/admin/categories", new { name = "Root" }, new { name = "Root 2" }, "Name=Root");
        // The child is posted by itself so that its parentId can be checked against the root's id.
        var childId = (string)(await PostAsync("api/site/admin/categories", new { name = "Child", parentId }))["id"];
        var children = await GetAsync($"api/site/public/categories/page?ParentId={parentId}", token: string.Empty);
        // Single fails if the filter returns anything but this one child, so ParentId must limit
        // the page to this root's direct children.
        Assert.Equal(childId, (string)children["items"]!.AsArray().Single()!["id"]);
        Assert.Equal(parentId, (string)(await GetAsync($"api/site/public/categories/{childId}", token: string.Empty))["parentId"]);
        // A separate record named "Gone" covers the delete path, so the root above stays in place
        // for its child.
        await CrudAsync("api/site/admin/categories", new { name = "Gone" }, new { name = "Gone 2" }, "Name=Gone", delete: true);
    }

    [Fact]
    public async Task Channels_AdminCrud_DeleteAnswersTheChannel_AndPublicGet()
    {
        var id = await CrudAsync("api/site/admin/channels", new { name = "News", code = "news" }, new { name = "Daily news", code = "news" }, "Name=News");
        Assert.Equal("Daily news", (string)(await GetAsync($"api/site/public/channels/{id}", token: string.Empty))["name"]);
        var deleted = await DeleteAsync($"api/site/admin/channels/{id}");
        // Deleting a channel answers with the deleted channel's body, so its code can still be
        // read from the response.
        Assert.Equal("news", (string)deleted["code"]);
        await GetAsync($"api/site/public/channels/{id}", token: string.Empty, expected: HttpStatusCode.Forbidden);
    }

    [Fact]
    public async Task Sites_AdminCrud()
    {
        await CrudAsync("api/site/admin/sites", new { name = "Main", domain = "a.example" }, new { name = "Main site", domain = "b.example" }, "Name=Main");
    }

    [Fact]
    public async Task Tags_AdminCrud_AndChannelTagsArePublic()
    {
        // The channel is made first so that the tag filter has an id to match.
        var channelId = (string)(await PostAsync("api/site/admin/channels", new { name = "Tagged" }))["id"];
        var id = await CrudAsync("api/site/admin/tags", new { name = "Hot", channelId }, new { name = "Hotter", channelId }, $"ChannelId={channelId}");
        // A tag with no channel must not show in the channel's tag page; the Single below would
        // catch it.
        await PostAsync("api/site/admin/tags", new { name = "Elsewhere" });
        var channelTags = await GetAsync($"api/site/public/channel-tags/page?ChannelId={channelId}", token: string.Empty);
        Assert.Equal(id, (string)channelTags["items"]!.AsArray().Single()!["id"]);
    }

    [Fact]
    public async Task LogisticsCompanies_AdminCrud_AndPublicPage()
    {
        // The update renames the company to "Swift Express", and "Name=Swift" still finds it, so
        // the name filter matches part of a name.
        var id = await CrudAsync("api/site/admin/logistics-companies", new { name = "Swift Post", code = "SP" }, new { name = "Swift Express" }, "Name=Swift");
        var page = await GetAsync("api/site/public/logistics-companies/page?Name=Swift", token: string.Empty);
        Assert.Equal(id, (string)page["items"]!.AsArray().Single()!["id"]);
    }

    [Fact]
    public async Task Regions_ListTheChildrenOfAParent_OrTheTopLevel()
    {
        var province = new Regions { Id = Guid.NewGuid(), Name = "Zhejiang", Code = "33" };
        // Hangzhou is seeded before Ningbo but with Sort 2 against Ningbo's 1, so the list must
        // order by Sort and not by insertion.
        await SeedAsync(province, new Regions { Name = "Hangzhou", Code = "3301", ParentId = province.Id, Sort = 2 },
            new Regions { Name = "Ningbo", Code = "3302", ParentId = province.Id, Sort = 1 });

        var cities = await GetAsync($"api/site/public/regions/list?ParentId={province.Id}", token: string.Empty);
        Assert.Equal(new[] { "Ningbo", "Hangzhou" }, cities!.AsArray().Select(x => (string)x["name"]));
        Assert.Contains((await GetAsync("api/site/admin/regions/list"))!.AsArray(), x => (string)x["name"] == "Zhejiang");
        // An anonymous call to the admin list gets 401 Unauthorized.
        await GetAsync("api/site/admin/regions/list", token: string.Empty, expected: HttpStatusCode.Unauthorized);
    }

    [Fact]
    public async Task ThirdPartyAppConfigs_AdminCrud()
    {
        await CrudAsync("api/site/admin/third-party-app-configs", new { name = "Shop app", appType = "Other", appId = "wx1", appSecret = "s1" },
            new { name = "Shop app", appType = "Other", appId = "wx2", appSecret = "s2" }, "AppType=Other");
    }

    [Fact]
    public async Task MissingId_IsAnsweredAsNotFound_AndAdminRoutesNeedTheAdmin()
    {
        // A fresh random id matches nothing, and the API answers 403 with error code "NotFound" in
        // the body.
        var missing = await GetAsync($"api/site/admin/brands/{Guid.NewGuid()}", expected: HttpStatusCode.Forbidden);
        Assert.Equal("NotFound", (string)missing["error"]!["code"]);
        // An update of a missing site also gets 403, so writes follow the same rule.
        await SendAsync(System.Net.Http.HttpMethod.Put, $"api/site/admin/sites/{Guid.NewGuid()}", new { name = "x" }, HttpStatusCode.Forbidden);
        await GetAsync("api/site/admin/brands/page", token: string.Empty, expected: HttpStatusCode.Unauthorized);
    }
}
