/*
 * Extends the public mystery-code service with calls for a signed-in caller, whose id comes from
 * ICurrentUser. GetCurrentUserCodeAsync finds or creates the caller's own database code.
 * WriteOffSceneCodeAsync marks a Redis scene code with the caller's id, reusing the base's cache
 * read, key format and expiry. The MysteryCodesDto alias selects the App type, because both Dtos
 * namespaces are imported and the bare name would be ambiguous.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using QuaviNia.XTime.Caching.Extension;
using QuaviNia.XTime.Helper;
using QuaviNia.XTime.Site.Common.App.Dtos;
using QuaviNia.XTime.Site.Common.Dtos;
using QuaviNia.XTime.Site.Common.Public;
using QuaviNia.XTime.Site.Common.Public.Dtos;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.Enum;
using Volo.Abp.Users;
using MysteryCodesDto = QuaviNia.XTime.Site.Common.App.Dtos.MysteryCodesDto;

namespace QuaviNia.XTime.Site.Common.App;

public interface IMysteryCodesAppService
{
    Task<MysteryCodesDto> GetCurrentUserCodeAsync();

    Task<SceneCodeStatus> WriteOffSceneCodeAsync(WriteOffSceneCodeRequestDto input);
}

public class MysteryCodesAppService : MysteryCodesPublicAppService, IMysteryCodesAppService
{
    private readonly ICurrentUser _currentUser;

    public MysteryCodesAppService(SiteDbContext dbContext, IRedisDistributedExtension distributedCache, ICurrentUser currentUser)
        : base(dbContext, distributedCache)
    {
        _currentUser = currentUser;
    }

    /// <summary>The caller's own code, made on the first call, its config holding the caller's UserId.</summary>
    public async Task<MysteryCodesDto> GetCurrentUserCodeAsync()
    {
        var userId = _currentUser.Id;
        // The code is looked up by UserId first and inserted only when none exists, so repeat
        // calls return the same code. The new code's config holds one pair, UserId, set to the
        // caller's id as text.
        var mysteryCode = await DbContext.MysteryCodes.FirstOrDefaultAsync(x => x.UserId == userId).ConfigureAwait(false)
                          ?? await InsertCodeAsync(new List<MysteryCodesConfigDto> { new() { Key = "UserId", Value = userId.ToString() } }, userId).ConfigureAwait(false);
        return ToDto<MysteryCodesDto>(mysteryCode);
    }

    /// <summary>Puts the caller's UserId into a waiting scene code's config, for SceneCodeGrantType.</summary>
    public async Task<SceneCodeStatus> WriteOffSceneCodeAsync(WriteOffSceneCodeRequestDto input)
    {
        var cacheItem = await GetSceneCodeItemAsync(input.Code).ConfigureAwait(false);
        if (cacheItem == null)
        {
            return SceneCodeStatus.Expired;
        }

        // Status and Config are replaced, not merged, so the item ends with a one-item config list
        // holding the caller's UserId.
        cacheItem.Status = SceneCodeStatus.WrittenOff;
        cacheItem.Config = JsonHelper.Serialize(new List<MysteryCodesConfigDto> { new() { Key = "UserId", Value = _currentUser.Id.ToString() } });
        // Writes the item back under the same key, passing SceneCodeExpiry again as at issue, so a
        // later CheckSceneCodeAsync on this code reads WrittenOff.
        await DistributedCache.SetStringAsync(new LoginScenesCacheKey(input.Code).ToString(), JsonHelper.Serialize(cacheItem), SceneCodeExpiry).ConfigureAwait(false);
        return cacheItem.Status;
    }
}
