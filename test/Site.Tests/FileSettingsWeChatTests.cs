/*
 * Tests file server records and upload tokens, site settings, and the WeChat mini program helpers.
 * Upload tokens are checked by rebuilding them from the stored keys. A token is the access key, a
 * signature and an encoded policy joined by colons. The signature is a URL-safe base64 HMAC-SHA1
 * of the encoded policy, keyed by the secret key. The mini program tests first register an app
 * config and then pass its appId as AppId.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Site.Tests;

public class FileSettingsWeChatTests : SiteTestBase
{
    public FileSettingsWeChatTests(SiteFixture fixture)
        : base(fixture)
    {
    }

    [Fact]
    public async Task FileServers_AdminCrud_AndUploadTokensSignedWithTheInUseSecret()
    {
        await CrudAsync("api/site/admin/file-servers", new { name = "Old", bucket = "old" }, new { name = "Old store", bucket = "old" }, "Name=Old", delete: true);
        // isUsing marks this server as the one that current-using returns and that the upload
        // tokens below are built from.
        await PostAsync("api/site/admin/file-servers", new { name = "Store", bucket = "media", domain = "https://cdn.example", accessKey = "AK", secretKey = "SK", isUsing = true });
        Assert.Equal("media", (string)(await GetAsync("api/site/admin/file-servers/current-using"))["bucket"]);

        var token = await GetAsync("api/site/admin/file-servers/upload-token?FileName=photo.png");
        // The generated key keeps the extension of the given FileName.
        Assert.EndsWith(".png", (string)token["key"]);
        var parts = ((string)token["token"]).Split(':');
        Assert.Equal("AK", parts[0]);
        // The signature is recomputed over the third part as sent, then mapped to the URL-safe
        // alphabet with '-' and '_' before the comparison.
        Assert.Equal(Convert.ToBase64String(HMACSHA1.HashData(Encoding.UTF8.GetBytes("SK"), Encoding.UTF8.GetBytes(parts[2]))).Replace('+', '-').Replace('/', '_'), parts[1]);
        // The policy is mapped back to standard base64 to decode it. Its JSON scope must be the
        // bucket, a colon, then the key.
        Assert.Contains("\"scope\":\"media:" + token["key"], Encoding.UTF8.GetString(Convert.FromBase64String(parts[2].Replace('-', '+').Replace('_', '/'))));

        // The leading slash of Path is dropped to form the key.
        Assert.Equal("docs/a.pdf", (string)(await GetAsync("api/site/admin/file-servers/upload-specify-path-token?Path=/docs/a.pdf"))["key"]);
        var userToken = await SmsTokenAsync("13900000090");
        Assert.StartsWith("AK:", (string)(await GetAsync("api/site/app/file-servers/upload-token?FileName=a.jpg", userToken))["token"]);
    }

    [Fact]
    public async Task Settings_ChangedValueShowsInTheNextList()
    {
        await PostAsync("api/system/admin/setting", new { settings = new[] { new { name = "Site.Title", value = "One" } } });
        // Writing the same name again replaces its value, and the Single below fails if two
        // entries with that name exist.
        await PostAsync("api/system/admin/setting", new { settings = new[] { new { name = "Site.Title", value = "Two" } } });
        Assert.Equal("Two", (string)(await GetAsync("api/system/admin/setting/list"))!.AsArray().Single(x => (string)x["name"] == "Site.Title")!["value"]);
    }

    [Fact]
    public async Task WeChatMiniProgram_UserPhoneAndUnlimitedCode()
    {
        await PostAsync("api/site/admin/third-party-app-configs", new { name = "Mini app", appType = "WeChatMiniProgram", appId = "wxphone", appSecret = "secret" });
        var userToken = await SmsTokenAsync("13900000091");
        var phone = await GetAsync("api/site/app/wechat-mini-program/user-phone?AppId=wxphone&Code=phone-code", userToken);
        // 10000000 is the status a configured AppId gets here; an unconfigured AppId gets a
        // different status.
        Assert.Equal(10000000, (int)phone["status"]);
        Assert.Equal((string)phone["data"]!["purePhoneNumber"], (string)(await GetAsync("api/site/app/wechat-mini-program/user-phone?AppId=wxphone&Code=phone-code", userToken))["data"]!["purePhoneNumber"]);

        var code = await GetAsync("api/site/app/wechat-mini-program/unlimit-qrcode?AppId=wxphone&Scene=a%3D1&Page=pages/index", userToken);
        // The image comes back as base64, and its first four bytes must equal the given bytes.
        Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, Convert.FromBase64String((string)code["data"]).Take(4));
        Assert.NotEqual(10000000, (int)(await GetAsync("api/site/app/wechat-mini-program/user-phone?AppId=wxnone&Code=x", userToken))["status"]);
    }
}
