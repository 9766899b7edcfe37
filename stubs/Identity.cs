// Stand-ins for the ABP packages Volo.Abp.Identity, Volo.Abp.Users and the permission management
// (none is served by NuGet here): the user and role entities kept in the program's DbContext, the
// current user read from the bearer token's claims, and a policy provider that grants every named
// permission to role "admin", which ABP seeds with every permission.
using System;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Options;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Identity
{
    public class IdentityUser
    {
        public Guid Id { get; set; }

        public string UserName { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public string PhoneNumber { get; set; }

        public string PasswordHash { get; set; }

        public DateTime CreationTime { get; set; } = DateTime.Now;
    }

    public class IdentityRole
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }

    public class IdentityUserRole
    {
        public Guid UserId { get; set; }

        public Guid RoleId { get; set; }
    }

    /// <summary>An external login of a user, such as a WeChat open id.</summary>
    public class IdentityUserLogin
    {
        public Guid UserId { get; set; }

        public string LoginProvider { get; set; }

        public string ProviderKey { get; set; }
    }

    public class IdentityUserDto
    {
        public Guid Id { get; set; }

        public string UserName { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public string PhoneNumber { get; set; }
    }
}

namespace Volo.Abp.Users
{
    public interface ICurrentUser
    {
        bool IsAuthenticated { get; }

        Guid? Id { get; }

        string UserName { get; }
    }

    public class CurrentUser : ICurrentUser, ITransientDependency
    {
        private readonly IHttpContextAccessor _httpContextAccessor;

        public CurrentUser(IHttpContextAccessor httpContextAccessor)
        {
            _httpContextAccessor = httpContextAccessor;
        }

        private ClaimsPrincipal Principal => _httpContextAccessor.HttpContext?.User;

        public bool IsAuthenticated => Id.HasValue;

        public Guid? Id => Guid.TryParse(Principal?.FindFirst("sub")?.Value ?? Principal?.FindFirst(ClaimTypes.NameIdentifier)?.Value, out var id)
            ? id
            : null;

        public string UserName => Principal?.FindFirst("name")?.Value ?? Principal?.FindFirst(ClaimTypes.Name)?.Value;
    }
}

namespace Volo.Abp.Authorization
{
    [Dependency(ReplaceServices = true)]
    [ExposeServices(typeof(IAuthorizationPolicyProvider))]
    public class AbpAuthorizationPolicyProvider : DefaultAuthorizationPolicyProvider, ISingletonDependency
    {
        public const string AdminRoleName = "admin";

        public AbpAuthorizationPolicyProvider(IOptions<AuthorizationOptions> options)
            : base(options)
        {
        }

        public override async Task<AuthorizationPolicy> GetPolicyAsync(string policyName)
        {
            return await base.GetPolicyAsync(policyName).ConfigureAwait(false)
                   ?? new AuthorizationPolicyBuilder().RequireAuthenticatedUser().RequireRole(AdminRoleName).Build();
        }
    }
}
