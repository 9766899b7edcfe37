// Stand-in for the WeChat API (an outside server): code-to-session, the user's phone number and the
// unlimited mini-program code, computed here from their input with no network. The same code always
// gives the same open id or phone number; the code image is a QR code of the page and scene.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using QRCoder;
using Volo.Abp.DependencyInjection;

namespace WeChat.Api;

public interface IWeChatApiClient
{
    /// <summary>sns/jscode2session: the open id of the user who made the login code.</summary>
    Task<string> CodeToSessionAsync(string appId, string appSecret, string code);

    /// <summary>wxa/business/getuserphonenumber: the phone number the user shared with the code.</summary>
    Task<string> GetUserPhoneNumberAsync(string appId, string appSecret, string code);

    /// <summary>wxa/getwxacodeunlimit: a PNG image that opens the page with the scene.</summary>
    Task<byte[]> GetWxaCodeUnlimitAsync(string appId, string appSecret, string scene, string page);
}

public class WeChatApiClient : IWeChatApiClient, ITransientDependency
{
    public Task<string> CodeToSessionAsync(string appId, string appSecret, string code)
    {
        Check(appId, code);
        return Task.FromResult("o" + Digest(appId, code)[..27]);
    }

    public Task<string> GetUserPhoneNumberAsync(string appId, string appSecret, string code)
    {
        Check(appId, code);
        var digest = Digest(appId, code);
        var number = new StringBuilder("13");
        for (var i = 0; i < 9; i++)
        {
            number.Append(Convert.ToInt32(digest.Substring(i * 2, 2), 16) % 10);
        }
        return Task.FromResult(number.ToString());
    }

    public Task<byte[]> GetWxaCodeUnlimitAsync(string appId, string appSecret, string scene, string page)
    {
        Check(appId, scene);
        using var generator = new QRCodeGenerator();
        using var data = generator.CreateQrCode($"{page}?scene={scene}", QRCodeGenerator.ECCLevel.M);
        return Task.FromResult(new PngByteQRCode(data).GetGraphic(8));
    }

    private static void Check(string appId, string value)
    {
        if (string.IsNullOrEmpty(appId) || string.IsNullOrEmpty(value))
        {
            throw new ArgumentException("errcode 40029: invalid appid or code");
        }
    }

    private static string Digest(string appId, string code)
    {
        return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(appId + ":" + code))).ToLowerInvariant();
    }
}
