/*
 * Implements an OpenIddict extension grant that signs a user in from a WeChat mini program login
 * code. HandleAsync reads the request parameters and asks the grant app service for the matching
 * IdentityUser. The same service then builds a claims principal, to which the requested scopes and
 * their resources are attached before the ABP claims principal manager processes it. The method
 * returns a sign-in result from which OpenIddict issues tokens. A non-success service status or
 * any thrown exception becomes a Forbid result carrying an error description.
 */
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Mvc;
using OpenIddict.Abstractions;
using OpenIddict.Server.AspNetCore;
using Volo.Abp.Auditing;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Identity;
using Volo.Abp.OpenIddict.Controllers;
using Volo.Abp.OpenIddict.ExtensionGrantTypes;
using QuaviNia.XTime.Site.Grant;
using static OpenIddict.Abstractions.OpenIddictConstants;

namespace QuaviNia.XTime.Site.Grants;
public class WeChatMiniProgramTokenExtensionGrant : AbpOpenIdDictControllerBase, ITokenExtensionGrant, ITransientDependency
{
    private readonly IGrantPublicAppService _grantPublicAppService;
    /// <summary>
    /// Clients choose this grant by sending this value as grant_type to the token endpoint.
    /// </summary>
    public string Name => "WeChatMiniProgramGrantType";
    public WeChatMiniProgramTokenExtensionGrant(IGrantPublicAppService grantPublicAppService) {
        _grantPublicAppService = grantPublicAppService;
    }

    public async Task<IActionResult> HandleAsync(ExtensionGrantContext context)
    {
        var code = context.Request?.GetParameter("code").ToString();
        var client_id = context.Request?.GetParameter("client_id").ToString();
        var inviter = context.Request?.GetParameter("inviter").ToString();
        // Both client_id and clientId are read and passed to the service as separate arguments.
        var clientId = context.Request?.GetParameter("clientId").ToString();
        try
        {
            var userResponseData = await _grantPublicAppService.GetUserForWeiChat(client_id,clientId,inviter, code).ConfigureAwait(false);
            // Any status other than SuccessStatus counts as failure, and the service message is sent
            // back to the client in the error description.
            if (userResponseData.Status != ResponseData<IdentityUser>.SuccessStatus)
            {
                return Forbid(properties: new AuthenticationProperties(new Dictionary<string, string>
                {
                    [OpenIddictServerAspNetCoreConstants.Properties.Error] = "微信快捷登录失败GetUserForWeiChat:" + userResponseData.Message
                }), authenticationSchemes: OpenIddictServerAspNetCoreDefaults.AuthenticationScheme);
            }
            IdentityUser user = userResponseData.Data;

            var principal = await _grantPublicAppService.CreateUserPrincipal(user, "USLOGININFO").ConfigureAwait(false);
            principal.SetScopes(context.Request.GetScopes());
            principal.SetResources(await GetResourcesAsync(context.Request.GetScopes()).ConfigureAwait(false));

            // This runs after scopes and resources are attached, so the manager sees the finished
            // principal.
            await OpenIddictClaimsPrincipalManager.HandleAsync(context.Request, principal).ConfigureAwait(false);

            return new SignInResult(OpenIddictServerAspNetCoreDefaults.AuthenticationScheme, principal);

        }
        catch (Exception ex)
        {
            // Exceptions from either service call or from the principal setup end up here, with
            // the exception message added to the error text.
            return Forbid(properties: new AuthenticationProperties(new Dictionary<string, string>
            {
                [OpenIddictServerAspNetCoreConstants.Properties.Error] = "微信快捷登录失败:" + ex.Message
            }), authenticationSchemes: OpenIddictServerAspNetCoreDefaults.AuthenticationScheme);
        }
    }
}
