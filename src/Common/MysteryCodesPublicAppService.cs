/*
 * Issues and reads two kinds of code. Normal codes are random 8-character strings saved as
 * database rows. Scene codes are random 16-character strings that start as Waiting cache items and
 * exist only in Redis. CheckSceneCodeAsync reports a scene code's status and treats a missing key
 * as Expired. The protected helpers for cache reads, inserts and DTO mapping are shared with the
 * derived App service.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using QuaviNia.XTime.Caching.Extension;
using QuaviNia.XTime.Helper;
using QuaviNia.XTime.Site.Common.Dtos;
using QuaviNia.XTime.Site.Common.Public.Dtos;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.Enum;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Common.Public;

public interface IMysteryCodesPublicAppService
{
    Task<MysteryCodesDto> GetAsync(string code);

    Task<MysteryCodesCreateResponseDto> InsertNormalAsync(MysteryCodesCreateDto input);

    Task<string> GetSceneCodeAsync();

    Task<CheckSceneCodeResponseDto> CheckSceneCodeAsync(string code);
}

/// <summary>
/// Normal codes are rows of MysteryCodes, each with its config of key and value pairs; scene codes
/// live in Redis under LoginScenesCacheKey for SceneCodeExpiry.
/// </summary>
public class MysteryCodesPublicAppService : SiteAppService, IMysteryCodesPublicAppService, ITransientDependency
{
    public static readonly TimeSpan SceneCodeExpiry = TimeSpan.FromMinutes(5);

    /// <summary>
    /// These 32 characters exclude I, O, 0 and 1, so each character carries 5 bits. An 8-character
    /// code has 2^40 possible values, and a 16-character code has 2^80.
    /// </summary>
    private const string CodeCharacters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";

    protected IRedisDistributedExtension DistributedCache { get; }

    public MysteryCodesPublicAppService(SiteDbContext dbContext, IRedisDistributedExtension distributedCache)
        : base(dbContext)
    {
        DistributedCache = distributedCache;
    }

    public async Task<MysteryCodesDto> GetAsync(string code)
    {
        var mysteryCode = await DbContext.MysteryCodes.FirstOrDefaultAsync(x => x.Code == code).ConfigureAwait(false)
                          ?? throw new UserFriendlyException("码不存在: " + code);
        return ToDto<MysteryCodesDto>(mysteryCode);
    }

    public async Task<MysteryCodesCreateResponseDto> InsertNormalAsync(MysteryCodesCreateDto input)
    {
        return ToDto<MysteryCodesCreateResponseDto>(await InsertCodeAsync(input.Config, null).ConfigureAwait(false));
    }

    public async Task<string> GetSceneCodeAsync()
    {
        // RandomNumberGenerator.GetString draws each character uniformly from CodeCharacters using
        // a cryptographic generator.
        var code = RandomNumberGenerator.GetString(CodeCharacters, 16);
        var cacheItem = new MysteryCodesCacheItem { Code = code, Status = SceneCodeStatus.Waiting };
        // Only Redis receives the code, stored with SceneCodeExpiry. Nothing is written to the
        // database.
        await DistributedCache.SetStringAsync(new LoginScenesCacheKey(code).ToString(), JsonHelper.Serialize(cacheItem), SceneCodeExpiry).ConfigureAwait(false);
        return code;
    }

    public async Task<CheckSceneCodeResponseDto> CheckSceneCodeAsync(string code)
    {
        var cacheItem = await GetSceneCodeItemAsync(code).ConfigureAwait(false);
        // A missing or lapsed key reads as null, which is reported as Expired rather than raised
        // as an error.
        return new CheckSceneCodeResponseDto { Code = code, Status = cacheItem?.Status ?? SceneCodeStatus.Expired };
    }

    protected async Task<MysteryCodesCacheItem> GetSceneCodeItemAsync(string code)
    {
        // A null or empty code never reaches Redis and reads as not found. An empty string
        // returned from the cache is treated the same way.
        var json = string.IsNullOrEmpty(code) ? null : await DistributedCache.GetStringAsync(new LoginScenesCacheKey(code).ToString()).ConfigureAwait(false);
        return string.IsNullOrEmpty(json) ? null : JsonHelper.Deserialize<MysteryCodesCacheItem>(json);
    }

    /// <summary>
    /// SaveChangesAsync stores the row before the method returns. A null config is saved as an
    /// empty JSON list, so rows inserted here always map to a list. The unique index on Code makes
    /// a repeated random code fail the save.
    /// </summary>
    protected async Task<MysteryCodes> InsertCodeAsync(List<MysteryCodesConfigDto> config, Guid? userId)
    {
        var mysteryCode = new MysteryCodes
        {
            Code = RandomNumberGenerator.GetString(CodeCharacters, 8),
            UserId = userId,
            Config = JsonHelper.Serialize(config ?? new List<MysteryCodesConfigDto>())
        };
        DbContext.MysteryCodes.Add(mysteryCode);
        await DbContext.SaveChangesAsync().ConfigureAwait(false);
        return mysteryCode;
    }

    /// <summary>
    /// Shared mapper for every DTO that derives from the public MysteryCodesDto, including the App
    /// type and the create response. It parses Config back into a list and does not copy UserId or
    /// CreationTime.
    /// </summary>
    protected static TDto ToDto<TDto>(MysteryCodes mysteryCode)
        where TDto : MysteryCodesDto, new()
    {
        return new TDto
        {
            Id = mysteryCode.Id,
            Code = mysteryCode.Code,
            Config = JsonHelper.Deserialize<List<MysteryCodesConfigDto>>(mysteryCode.Config)
        };
    }
}
