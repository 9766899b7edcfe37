/*
 * Tests the mystery code endpoints: plain codes that store a config list, a per-user code, and
 * scene codes used to sign in. A scene code moves from status 0 to status 1 once a signed-in user
 * writes it off. Only then does the SceneCodeGrantType token grant accept it, and the token it
 * issues is for that user.
 */
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace Site.Tests;

public class MysteryCodesTests : SiteTestBase
{
    public MysteryCodesTests(SiteFixture fixture)
        : base(fixture)
    {
    }

    [Fact]
    public async Task NormalCode_KeepsItsConfig_AndAnUnknownCodeIsNotFound()
    {
        var created = await PostAsync("api/site/public/mystery-codes", new { config = new[] { new { key = "Page", value = "/goods/1" } } }, string.Empty);
        var read = await GetAsync($"api/site/public/mystery-codes/{created["code"]}", token: string.Empty);
        // The config list keeps its order, so the first entry holds the posted value.
        Assert.Equal("/goods/1", (string)read["config"]![0]!["value"]);
        // An unknown code is answered with 403, as missing records are across the API.
        await GetAsync("api/site/public/mystery-codes/NOSUCHCODE", token: string.Empty, expected: HttpStatusCode.Forbidden);
    }

    [Fact]
    public async Task CurrentUserCode_IsTheCallersOwn()
    {
        var token = await SmsTokenAsync("13900000040");
        var userId = (string)(await GetAsync("api/site/app/users/current-user", token))["id"];
        var code = await GetAsync("api/site/app/mystery-codes/current-user", token);
        // The per-user code stores the caller's id as its first config value.
        Assert.Equal(userId, (string)code["config"]![0]!["value"]);
        Assert.Equal((string)code["code"], (string)(await GetAsync("api/site/app/mystery-codes/current-user", token))["code"]);
        // Asking twice returns the same code, while the admin, called with no token, gets a
        // different one.
        Assert.NotEqual((string)code["code"], (string)(await GetAsync("api/site/app/mystery-codes/current-user"))["code"]);
    }

    [Fact]
    public async Task SceneCode_SignsInTheUserWhoWroteItOff()
    {
        var sceneCode = (string)await GetAsync("api/site/public/mystery-codes/scene-code", token: string.Empty);
        // A new scene code starts at status 0.
        Assert.Equal(0, (int)(await GetAsync($"api/site/public/mystery-codes/scene-code-check?code={sceneCode}", token: string.Empty))["status"]);
        // Before write-off the grant fails with the same error as an unknown code; an empty code
        // gets its own message.
        Assert.Equal("场景码无效", (string)(await TokenAsync(HttpStatusCode.BadRequest, ("grant_type", "SceneCodeGrantType"), ("SceneCode", sceneCode)))["error"]);
        Assert.Equal("场景码无效", (string)(await TokenAsync(HttpStatusCode.BadRequest, ("grant_type", "SceneCodeGrantType"), ("SceneCode", "unknown")))["error"]);
        Assert.Equal("场景码不能为空", (string)(await TokenAsync(HttpStatusCode.BadRequest, ("grant_type", "SceneCodeGrantType"), ("SceneCode", "")))["error"]);

        var userToken = await SmsTokenAsync("13900000050");
        // Writing off answers 1, and from then on the code belongs to this user.
        Assert.Equal(1, (int)await PostAsync("api/site/app/mystery-codes/scene-code-write-off", new { code = sceneCode }, userToken));
        Assert.Equal(1, (int)(await GetAsync($"api/site/public/mystery-codes/scene-code-check?code={sceneCode}", token: string.Empty))["status"]);
        var token = (string)(await TokenAsync(HttpStatusCode.OK, ("grant_type", "SceneCodeGrantType"), ("SceneCode", sceneCode)))["access_token"];
        Assert.Equal("13900000050", (string)(await GetAsync("api/site/app/users/current-user", token))["phoneNumber"]);
    }
}
