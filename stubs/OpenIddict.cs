// Stand-in for the ABP package Volo.Abp.OpenIddict.AspNetCore (not served by NuGet here): the
// extension-grant contract, the grants' controller base, the claims principal manager, the module
// that sets up the real OpenIddict server and validation on this machine, and the connect/token
// controller that hands each request to the grant whose Name equals its grant_type.
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using OpenIddict.Abstractions;
using OpenIddict.Server;
using Microsoft.AspNetCore;
using OpenIddict.Server.AspNetCore;
using OpenIddict.Validation.AspNetCore;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Modularity;
using Volo.Abp.OpenIddict.Controllers;
using Volo.Abp.OpenIddict.ExtensionGrantTypes;
using static OpenIddict.Abstractions.OpenIddictConstants;

namespace Volo.Abp.OpenIddict
{
    [DependsOn(typeof(AbpAspNetCoreMvcModule))]
    public class AbpOpenIddictAspNetCoreModule : AbpModule
    {
        public override void PreConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.OnExposing(exposing =>
            {
                if (typeof(ITokenExtensionGrant).IsAssignableFrom(exposing.ImplementationType))
                {
                    exposing.ExposedTypes.Add(new ServiceIdentifier(typeof(ITokenExtensionGrant)));
                }
            });
            PreConfigure<IMvcBuilder>(mvcBuilder => mvcBuilder.AddApplicationPartIfNotExists(typeof(TokenController).Assembly));
        }

        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddOpenIddict()
                .AddServer(options =>
                {
                    options.SetTokenEndpointUris("connect/token")
                        .EnableDegradedMode()
                        .DisableTokenStorage()
                        .AcceptAnonymousClients()
                        .AddEphemeralEncryptionKey()
                        .AddEphemeralSigningKey()
                        .UseAspNetCore()
                        .EnableTokenEndpointPassthrough()
                        .DisableTransportSecurityRequirement();
                    // No client registry here: every client is anonymous, so a token request
                    // needs no client check before it reaches the grant.
                    options.AddEventHandler<OpenIddictServerEvents.ValidateTokenRequestContext>(handler => handler.UseInlineHandler(_ => default));
                    context.Services.ExecutePreConfiguredActions(options);
                })
                .AddValidation(options =>
                {
                    options.UseLocalServer();
                    options.UseAspNetCore();
                });
            context.Services.AddAuthentication(OpenIddictValidationAspNetCoreDefaults.AuthenticationScheme);
        }
    }

    /// <summary>Gives each claim of a principal the access token as its destination.</summary>
    public class AbpOpenIddictClaimsPrincipalManager
    {
        public virtual Task HandleAsync(OpenIddictRequest openIddictRequest, ClaimsPrincipal principal)
        {
            principal.SetDestinations(_ => new[] { Destinations.AccessToken });
            return Task.CompletedTask;
        }
    }

    [ApiExplorerSettings(IgnoreApi = true)]
    public class TokenController : ControllerBase
    {
        private readonly IEnumerable<ITokenExtensionGrant> _grants;

        public TokenController(IEnumerable<ITokenExtensionGrant> grants)
        {
            _grants = grants;
        }

        [HttpPost("connect/token")]
        [IgnoreAntiforgeryToken]
        public async Task<IActionResult> HandleAsync()
        {
            var request = HttpContext.GetOpenIddictServerRequest();
            var grant = _grants.FirstOrDefault(x => x.Name == request?.GrantType);
            if (grant == null)
            {
                return Forbid(new AuthenticationProperties(new Dictionary<string, string>
                {
                    [OpenIddictServerAspNetCoreConstants.Properties.Error] = Errors.UnsupportedGrantType,
                    [OpenIddictServerAspNetCoreConstants.Properties.ErrorDescription] = "The specified grant type is not supported."
                }), OpenIddictServerAspNetCoreDefaults.AuthenticationScheme);
            }

            return await grant.HandleAsync(new ExtensionGrantContext(HttpContext, request)).ConfigureAwait(false);
        }
    }
}

namespace Volo.Abp.OpenIddict.ExtensionGrantTypes
{
    public interface ITokenExtensionGrant
    {
        string Name { get; }

        Task<IActionResult> HandleAsync(ExtensionGrantContext context);
    }

    public class ExtensionGrantContext
    {
        public HttpContext HttpContext { get; }

        public OpenIddictRequest Request { get; }

        public ExtensionGrantContext(HttpContext httpContext, OpenIddictRequest request)
        {
            HttpContext = httpContext;
            Request = request;
        }
    }
}

namespace Volo.Abp.OpenIddict.Controllers
{
    [NonController]
    public abstract class AbpOpenIdDictControllerBase : AbpControllerBase
    {
        protected AbpOpenIddictClaimsPrincipalManager OpenIddictClaimsPrincipalManager { get; } = new();

        /// <summary>
        /// The resources (audiences) of the requested scopes: each API scope is a resource of the
        /// same name; the OpenID Connect standard scopes name none.
        /// </summary>
        protected virtual Task<IEnumerable<string>> GetResourcesAsync(ImmutableArray<string> scopes)
        {
            var standard = new[] { Scopes.OpenId, Scopes.Profile, Scopes.Email, Scopes.Phone, Scopes.Roles, Scopes.Address, Scopes.OfflineAccess };
            return Task.FromResult(scopes.Except(standard));
        }
    }
}
