/*
 * Admin user lookups: one identity user by id and a paged list of users in a role, both forwarded
 * to the users admin app service and returned as ABP IdentityUserDto.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Identity;
using QuaviNia.XTime.Site.User.Admin.Dtos;

namespace QuaviNia.XTime.Site.User
{
    /// <summary>
    /// Only plain Authorize is applied, so unlike the other admin controllers no named policy is
    /// required, just a signed-in user.
    /// </summary>
    [RemoteService(Name = "Site")]
    [Area("site")]
    [Route("api/site/admin/users")]
    [Authorize]
    public class UsersAdminController : SiteController
    {
        private readonly IUsersAdminAppService _usersAppService;

        public UsersAdminController(IUsersAdminAppService usersAppService)
        {
            _usersAppService = usersAppService;
        }

        [HttpGet]
        [Route("{id}")]
        public async Task<IdentityUserDto> GetUserAsync(Guid id)
        {
            return await _usersAppService.GetUserAsync(id).ConfigureAwait(false);
        }

        [HttpGet]
        [Route("page-role")]
        public virtual async Task<PagedResultDto<IdentityUserDto>> GetPageInRoleAsync(UsersInRolePageRequestDto input)
        {
            return await _usersAppService.GetPageInRoleAsync(input).ConfigureAwait(false);
        }
    }
}
