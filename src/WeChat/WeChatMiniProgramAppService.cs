/*
 * Calls the WeChat API for a mini program. Each public call has CallAsync look up the mini
 * program's app id and secret among the third-party app configs. CallAsync then hands them to the
 * IWeChatApiClient call and wraps the result in a ResponseData. A missing config or an
 * ArgumentException becomes a failed ResponseData. Any other exception is thrown on to the caller.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using QuaviNia.XTime.Site.Common;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.WeChat.MiniProgram.App.Dtos;
using Volo.Abp.DependencyInjection;
using WeChat.Api;

namespace QuaviNia.XTime.Site.WeChat;

public interface IWeChatMiniProgramAppService
{
    Task<ResponseData<CgibinGetPhoneNumberResponse>> GetUserPhoneAsync(UserPhoneRequestDto input);

    Task<ResponseData<byte[]>> GetMiniProgramQRCodeUnlimitAsync(MiniProgramQRCodeUnlimitRequest input);
}

/// <summary>
/// The WeChat API for the mini program whose app id and secret are a third-party app config of
/// AppType WeChatMiniProgram; a failure answers a ResponseData whose status is not success.
/// </summary>
public class WeChatMiniProgramAppService : IWeChatMiniProgramAppService, ITransientDependency
{
    /// <summary>
    /// This AppType marks the configs of mini programs. FindConfigAsync looks only at these.
    /// </summary>
    public const string AppType = "WeChatMiniProgram";

    private readonly SiteDbContext _dbContext;

    private readonly IWeChatApiClient _weChatApiClient;

    public WeChatMiniProgramAppService(SiteDbContext dbContext, IWeChatApiClient weChatApiClient)
    {
        _dbContext = dbContext;
        _weChatApiClient = weChatApiClient;
    }

    public Task<ResponseData<CgibinGetPhoneNumberResponse>> GetUserPhoneAsync(UserPhoneRequestDto input)
    {
        return CallAsync(input.AppId, async config =>
        {
            var phoneNumber = await _weChatApiClient.GetUserPhoneNumberAsync(config.AppId, config.AppSecret, input.Code).ConfigureAwait(false);
            // The country code is fixed to 86. For example, the pure number 13800000000 gives the
            // PhoneNumber +8613800000000.
            return new CgibinGetPhoneNumberResponse { PhoneNumber = "+86" + phoneNumber, PurePhoneNumber = phoneNumber, CountryCode = "86" };
        });
    }

    public Task<ResponseData<byte[]>> GetMiniProgramQRCodeUnlimitAsync(MiniProgramQRCodeUnlimitRequest input)
    {
        return CallAsync(input.AppId, config => _weChatApiClient.GetWxaCodeUnlimitAsync(config.AppId, config.AppSecret, input.Scene, input.Page));
    }

    /// <summary>The mini program's config of that app id, the first one by name when it is empty.</summary>
    public static Task<ThirdPartyAppConfigs> FindConfigAsync(SiteDbContext dbContext, string appId)
    {
        // Ordering by name makes the pick repeatable when appId is empty. With an appId given, the
        // order matters only if two configs share that id.
        return dbContext.ThirdPartyAppConfigs.Where(x => x.AppType == AppType)
            .WhereIf(!string.IsNullOrEmpty(appId), x => x.AppId == appId).OrderBy(x => x.Name).FirstOrDefaultAsync();
    }

    private async Task<ResponseData<T>> CallAsync<T>(string appId, Func<ThirdPartyAppConfigs, Task<T>> call)
    {
        var config = await FindConfigAsync(_dbContext, appId).ConfigureAwait(false);
        if (config == null)
        {
            // The message carries the requested app id, which is empty or null when none was
            // given.
            return ResponseData<T>.Fail("小程序未配置: " + appId);
        }

        try
        {
            return ResponseData<T>.Success(await call(config).ConfigureAwait(false));
        }
        catch (ArgumentException ex)
        {
            // Only an ArgumentException is turned into a failure, with its message. Other
            // exceptions are not caught here.
            return ResponseData<T>.Fail(ex.Message);
        }
    }
}
