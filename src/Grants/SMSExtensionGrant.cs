/*
 * Handles a custom OpenIddict token grant that signs a user in by phone and SMS code. It reads
 * phone, code and inviter from the token request and asks the grant service for the matching user.
 * On a user it builds a principal with the request's scopes and resources and returns a sign-in
 * result for OpenIddict's scheme. Otherwise, or if building the principal throws, it returns a
 * forbid result with an error text.
 */
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Mvc;
using OpenIddict.Server.AspNetCore;
using System.Collections.Generic;
using System.Security.Claims;
using System.Threading.Tasks;
using OpenIddict.Abstractions;
using Volo.Abp.DependencyInjection;
using Volo.Abp.OpenIddict.ExtensionGrantTypes;
using Volo.Abp.Identity;
using QuaviNia.XTime.Site.Grant;
using Volo.Abp.OpenIddict.Controllers;

namespace QuaviNia.XTime.Site.Grants
{
    public class SMSExtensionGrant : AbpOpenIdDictControllerBase, ITokenExtensionGrant, ITransientDependency
    {
        private readonly IGrantPublicAppService _grantPublicAppService;

        /// <summary>
        /// A token request is sent here when its grant_type equals this name.
        /// </summary>
        public string Name => "SMSGrantType";

        public SMSExtensionGrant(IGrantPublicAppService grantPublicAppService)
        {
            _grantPublicAppService = grantPublicAppService;
        }

        public async Task<IActionResult> HandleAsync(ExtensionGrantContext context)
        {
            // The null-conditional stops the whole chain when the request is null, leaving phone
            // null; code and inviter behave the same.
            var phone = context.Request?.GetParameter("phone").ToString();
            var code = context.Request?.GetParameter("code").ToString();
            var inviter = context.Request?.GetParameter("inviter").ToString();

            // Called before the try block, so an exception thrown here is not turned into the
            // forbid result below.
            IdentityUser user = await _grantPublicAppService.GetUserForSMS(phone, inviter, code, string.Empty).ConfigureAwait(false);
            try
            {
                if (user != null)
                {
                    // The second argument is passed through as given.
                    var principal = await _grantPublicAppService.CreateUserPrincipal(user, "USLOGININFO").ConfigureAwait(false);

                    // Scopes come straight from the request, and resources are derived from those
                    // same scopes by the inherited GetResourcesAsync.
                    principal.SetScopes(context.Request.GetScopes());
                    principal.SetResources(await GetResourcesAsync(context.Request.GetScopes()).ConfigureAwait(false));
                    // The inherited claims principal manager processes the principal before
                    // sign-in.
                    await OpenIddictClaimsPrincipalManager.HandleAsync(context.Request, principal).ConfigureAwait(false);

                    // Signing in with OpenIddict's server scheme makes OpenIddict issue the tokens
                    // for this principal.
                    return new SignInResult(OpenIddictServerAspNetCoreDefaults.AuthenticationScheme, principal);
                }
                else
                {
                    // A null user yields a forbid whose error text has the submitted code
                    // appended.
                    return new ForbidResult(
                new[] { OpenIddictServerAspNetCoreDefaults.AuthenticationScheme },
                    properties: new AuthenticationProperties(new Dictionary<string, string>
                    {
                        [OpenIddictServerAspNetCoreConstants.Properties.Error] = "短信登录失败 Code:" + code
                    }));
                }
            }
            catch (global::System.Exception ex)
            {
                // Any exception while building the principal yields a forbid whose error text
                // carries the exception message.
                return new ForbidResult(
                    new[] { OpenIddictServerAspNetCoreDefaults.AuthenticationScheme },
                    properties: new AuthenticationProperties(new Dictionary<string, string>
                    {
                        [OpenIddictServerAspNetCoreConstants.Properties.Error] = "短信登录失败:" + ex.Message
                    }));
            }
        }
    }
}
