/*
 * Returns a paged list of points log entries to an authenticated caller by handing the request DTO
 * to the points logs app service unchanged.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Users;
using QuaviNia.XTime.Site.User.App.Dtos;

namespace QuaviNia.XTime.Site.User
{
    /// <summary>
    /// Plain Authorize only requires a signed-in user, and restricting rows to that user is up to
    /// the service.
    /// </summary>
    [RemoteService(Name = "Site")]
    [Area("site")]
    [Route("api/site/app/user-points-logs")]
    [Authorize]
    public class UserPointsLogsController : SiteController
    {
        private readonly IUserPointsLogsAppService _userPointsLogsAppService;

        public UserPointsLogsController(IUserPointsLogsAppService userPointsLogsAppService)
        {
            _userPointsLogsAppService= userPointsLogsAppService;
        }

        [Route("page")]
        [HttpGet]
        public virtual async Task<PagedResultDto<UserPointsLogsPageDto>> GetPageAsync(UserPointsLogsPageRequestDto input)
        {
            return await _userPointsLogsAppService.GetPageAsync(input).ConfigureAwait(false);
        }
    }
}
