/*
 * Signs a user in by a scene code that was cached earlier. The code is turned into a
 * LoginScenesCacheKey and read from Redis as JSON. That JSON holds a MysteryCodesCacheItem whose
 * Config string is itself JSON: a list of key/value entries, and the "UserId" entry names the
 * user. An empty cache value, a null item, an empty Config or a missing UserId entry each ends in
 * the same Forbid error. With a user id, it builds the principal, sets scopes and resources, runs
 * the claims handlers and signs in, in the same order as the phone grant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Mvc;
using OpenIddict.Abstractions;
using OpenIddict.Server.AspNetCore;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Identity;
using Volo.Abp.OpenIddict.Controllers;
using Volo.Abp.OpenIddict.ExtensionGrantTypes;
using QuaviNia.XTime.Caching.Extension;
using QuaviNia.XTime.Helper;
using QuaviNia.XTime.Site.Common.Dtos;
using QuaviNia.XTime.Site.Common.Public.Dtos;
using QuaviNia.XTime.Site.Grant;

namespace QuaviNia.XTime.Site.Grants
{
    public class SceneCodeExtensionGrant : AbpOpenIdDictControllerBase, ITokenExtensionGrant, ITransientDependency
    {

        private readonly IGrantPublicAppService _grantPublicAppService;

        /// <summary>
        /// Holds the Redis-backed cache where scene codes are looked up by their formatted key.
        /// </summary>
        private readonly IRedisDistributedExtension _distributedCacheExtension;

        /// <summary>
        /// A client must send this value as grant_type to reach this handler.
        /// </summary>
        public string Name => "SceneCodeGrantType";

        public SceneCodeExtensionGrant(IGrantPublicAppService grantPublicAppService, IRedisDistributedExtension distributedCacheExtension)
        {
            _grantPublicAppService = grantPublicAppService;
            _distributedCacheExtension = distributedCacheExtension;
        }

        public async Task<IActionResult> HandleAsync(ExtensionGrantContext context)
        {
            // The parameter name is matched as written here, "SceneCode", and a null request or
            // missing value ends up as null or empty.
            var scenecode = context.Request?["SceneCode"].ToString();
            if (string.IsNullOrEmpty(scenecode))
            {
                return Forbid(
                    authenticationSchemes: OpenIddictServerAspNetCoreDefaults.AuthenticationScheme,
                    properties: new AuthenticationProperties(new Dictionary<string, string>
                    {
                        [OpenIddictServerAspNetCoreConstants.Properties.Error] = "场景码不能为空",
                    }));
            }

            // The raw code is never used as a Redis key directly; LoginScenesCacheKey formats it
            // into the key that was used when the entry was stored.
            var cachekey = new LoginScenesCacheKey(scenecode).ToString();

            // An expired or unknown code returns no string, and that is reported as an invalid
            // scene code.
            var mysterycodeJson = await _distributedCacheExtension.GetStringAsync(cachekey).ConfigureAwait(false);
            if (string.IsNullOrEmpty(mysterycodeJson))
            {
                return Forbid(
                   authenticationSchemes: OpenIddictServerAspNetCoreDefaults.AuthenticationScheme,
                   properties: new AuthenticationProperties(new Dictionary<string, string>
                   {
                       [OpenIddictServerAspNetCoreConstants.Properties.Error] = "场景码无效",
                   }));
            }

            // This is the first of two JSON layers: the cached string holds the item, and the
            // item's Config holds the entry list parsed below.
            var cacheItem = JsonHelper.Deserialize<MysteryCodesCacheItem>(mysterycodeJson);

            if (cacheItem == null || string.IsNullOrEmpty(cacheItem.Config))
            {
                return Forbid(
                  authenticationSchemes: OpenIddictServerAspNetCoreDefaults.AuthenticationScheme,
                  properties: new AuthenticationProperties(new Dictionary<string, string>
                  {
                      [OpenIddictServerAspNetCoreConstants.Properties.Error] = "场景码无效",
                  }));
            }

            var configList = JsonHelper.Deserialize<List<MysteryCodesConfigDto>>(cacheItem.Config);

            // Only the first entry keyed exactly "UserId" (the match is case-sensitive) is used;
            // any other entries in the list are ignored.
            var config = configList.FirstOrDefault(x => x.Key == "UserId");
            if (config == null)
            {
                return Forbid(
                   authenticationSchemes: OpenIddictServerAspNetCoreDefaults.AuthenticationScheme,
                   properties: new AuthenticationProperties(new Dictionary<string, string>
                   {
                       [OpenIddictServerAspNetCoreConstants.Properties.Error] = "场景码无效",
                   }));
            }

            // Guid.Parse throws a FormatException if the value is not a GUID, so the cached entry
            // must hold a well-formed user id.
            var userId = Guid.Parse(config.Value);
            // The principal is built from the user id alone, with no password check, because
            // holding a valid cached code is what authorizes this sign-in.
            var claimsPrincipal = await _grantPublicAppService.CreateUserPrincipal(userId, "USLOGININFO").ConfigureAwait(false);
            claimsPrincipal.SetScopes(context.Request.GetScopes());
            claimsPrincipal.SetResources(await GetResourcesAsync(context.Request.GetScopes()).ConfigureAwait(false));
            await OpenIddictClaimsPrincipalManager.HandleAsync(context.Request, claimsPrincipal).ConfigureAwait(false);
            return SignIn(claimsPrincipal, OpenIddictServerAspNetCoreDefaults.AuthenticationScheme);
        }
    }
}
