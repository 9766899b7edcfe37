/*
 * Implements an OpenIddict extension grant that exchanges a phone number and password for tokens.
 * HandleAsync reads both values from the token request and rejects empty input with a Forbid
 * challenge carrying an error property. It then asks IGrantPublicAppService to check the
 * credentials. On success it builds a claims principal, attaches the requested scopes and their
 * resources, runs the claims-principal handlers and signs in through the OpenIddict server scheme
 * so tokens are issued; any other outcome is forbidden.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Mvc;
using OpenIddict.Abstractions;
using OpenIddict.Server.AspNetCore;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Identity;
using Volo.Abp.OpenIddict.Controllers;
using Volo.Abp.OpenIddict.ExtensionGrantTypes;
using QuaviNia.XTime.Helper;
using QuaviNia.XTime.Site.Grant;

namespace QuaviNia.XTime.Site.Grants
{
    public class PhoneExtensionGrant : AbpOpenIdDictControllerBase, ITokenExtensionGrant, ITransientDependency
    {

        private readonly IGrantPublicAppService _grantPublicAppService;

        /// <summary>
        /// A client must send this exact string, spelling included, as grant_type for the token
        /// request to be routed to this handler.
        /// </summary>
        public string Name => "PhonePasswrodGrantType";

        public PhoneExtensionGrant(IGrantPublicAppService grantPublicAppService)
        {
            _grantPublicAppService = grantPublicAppService;
        }

        public async Task<IActionResult> HandleAsync(ExtensionGrantContext context)
        {
            // The null-conditional chain turns a missing request into a null string, so both a
            // null request and a missing or blank parameter are caught by the emptiness check
            // below.
            var phone = context.Request?["phone"].ToString();
            var password = context.Request?["password"].ToString();
            if (string.IsNullOrEmpty(phone) || string.IsNullOrEmpty(password))
            {
                return Forbid(
                    authenticationSchemes: OpenIddictServerAspNetCoreDefaults.AuthenticationScheme,
                    properties: new AuthenticationProperties(new Dictionary<string, string>
                    {
                        [OpenIddictServerAspNetCoreConstants.Properties.Error] = "手机号和密码不能为空",
                    }));
            }

            // A null user means the credentials did not match, and the request falls through to
            // the final Forbid.
            var user =  await _grantPublicAppService.LoginByPhonePassword(phone,password).ConfigureAwait(false);
            if (user != null)
            {
                var claimsPrincipal = await _grantPublicAppService.CreateUserPrincipal(user, "USLOGININFO").ConfigureAwait(false);
                // Scopes go on first because the resources on the next line are looked up from the
                // same requested scopes.
                claimsPrincipal.SetScopes(context.Request.GetScopes());
                claimsPrincipal.SetResources(await GetResourcesAsync(context.Request.GetScopes()).ConfigureAwait(false));
                await OpenIddictClaimsPrincipalManager.HandleAsync(context.Request, claimsPrincipal).ConfigureAwait(false);
                return SignIn(claimsPrincipal, OpenIddictServerAspNetCoreDefaults.AuthenticationScheme);
            }

            // One error message covers both an unknown phone and a wrong password, so the response
            // does not say which was wrong.
            return Forbid(
                authenticationSchemes: OpenIddictServerAspNetCoreDefaults.AuthenticationScheme,
                properties: new AuthenticationProperties(new Dictionary<string, string>
                {
                    [OpenIddictServerAspNetCoreConstants.Properties.Error] = "登录失败！",
                }));
        }
    }
}
