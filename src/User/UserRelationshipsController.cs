/*
 * Returns a paged list of user relationships to an authenticated caller. It forwards the request
 * DTO unchanged to the relationships app service and returns its paged response DTOs.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using QuaviNia.XTime.Site.User.App.Dtos;

namespace QuaviNia.XTime.Site.User
{
    /// <summary>
    /// Requires a signed-in user but no named policy, and which rows the caller sees is decided by
    /// the service.
    /// </summary>
    [RemoteService(Name = "Site")]
    [Area("site")]
    [Route("api/site/app/user-relationships")]
    [Authorize]
    public class UserRelationshipsController : SiteController
    {
        private readonly IUserRelationshipsAppService _userRelationshipsAppService;

        public UserRelationshipsController(IUserRelationshipsAppService userRelationshipsAppService)
        {
            _userRelationshipsAppService = userRelationshipsAppService;
        }

        [Route("page")]
        [HttpGet]
        public virtual async Task<PagedResultDto<UserRelationshipsPageResponseDto>> GetPageAsync(UserRelationshipsPageRequestDto input)
        {
            return await _userRelationshipsAppService.GetPageAsync(input).ConfigureAwait(false);
        }
    }
}
