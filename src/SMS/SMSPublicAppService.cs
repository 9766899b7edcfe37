/*
 * Issues six-digit SMS verification codes and checks them. GetVerificationCode stores a fresh code
 * per phone in Redis with a five-minute expiry and texts it. CheckVerificationCodeAsync, which the
 * SMS sign-in calls, accepts only that stored value and deletes it on success. Each request
 * overwrites the key, so only the latest code sent to a phone can pass.
 */
using System;
using System.Security.Cryptography;
using System.Threading.Tasks;
using QuaviNia.XTime.Caching.Extension;
using QuaviNia.XTime.Site.SMS.Public.Dtos;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Sms;

namespace QuaviNia.XTime.Site.SMS;

public interface ISMSPublicAppService
{
    Task GetVerificationCode(SMSVerificationCodeRequestDto input);
}

/// <summary>Six-digit verification codes, kept in Redis for CodeExpiry and texted to the phone.</summary>
public class SMSPublicAppService : ISMSPublicAppService, ITransientDependency
{
    public static readonly TimeSpan CodeExpiry = TimeSpan.FromMinutes(5);

    private readonly IRedisDistributedExtension _distributedCache;

    private readonly ISmsSender _smsSender;

    public SMSPublicAppService(IRedisDistributedExtension distributedCache, ISmsSender smsSender)
    {
        _distributedCache = distributedCache;
        _smsSender = smsSender;
    }

    public async Task GetVerificationCode(SMSVerificationCodeRequestDto input)
    {
        if (string.IsNullOrWhiteSpace(input.PhoneNumber))
        {
            throw new UserFriendlyException("手机号不能为空");
        }

        // The upper bound is exclusive, so codes run from 0 to 999999. D6 pads with zeros, so 4821
        // becomes 004821.
        var code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
        // The code is stored before the text is sent, so it can already be checked when the text
        // arrives. Sending again restarts the five-minute window.
        await _distributedCache.SetStringAsync(CacheKey(input.PhoneNumber), code, CodeExpiry).ConfigureAwait(false);
        await _smsSender.SendAsync(input.PhoneNumber, $"您的验证码是{code}，{CodeExpiry.TotalMinutes}分钟内有效。").ConfigureAwait(false);
    }

    /// <summary>True when code is the one last sent to phone and not expired; a matching code is used up.</summary>
    public async Task<bool> CheckVerificationCodeAsync(string phone, string code)
    {
        // An unset or expired key reads as null, which never equals a non-empty code.
        if (string.IsNullOrEmpty(phone) || string.IsNullOrEmpty(code)
            || await _distributedCache.GetStringAsync(CacheKey(phone)).ConfigureAwait(false) != code)
        {
            return false;
        }

        // Deleting the key after a match makes each code single-use.
        await _distributedCache.RemoveAsync(CacheKey(phone)).ConfigureAwait(false);
        return true;
    }

    /// <summary>
    /// The phone is used exactly as given, so differently written forms of one number get separate
    /// keys.
    /// </summary>
    private static string CacheKey(string phone) => "SMS:VerificationCode:" + phone;
}
