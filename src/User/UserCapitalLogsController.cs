/*
 * Returns a paged list of capital log entries to an authenticated user by passing the request DTO
 * to the capital logs app service unchanged.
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
    /// Plain Authorize requires only a signed-in user, so any limiting of rows to that user must
    /// happen in the service.
    /// </summary>
    [RemoteService(Name = "Site")]
    [Area("site")]
    [Route("api/site/app/user-capital-logs")]
    [Authorize]
    public class UserCapitalLogsController : SiteController
    {
        private readonly IUserCapitalLogsAppService _userCapitalLogsAppService;

        public UserCapitalLogsController(IUserCapitalLogsAppService userCapitalLogsAppService)
        {
            _userCapitalLogsAppService= userCapitalLogsAppService;
        }

        [Route("page")]
        [HttpGet]
        public virtual async Task<PagedResultDto<UserCapitalLogsPageDto>> GetPageAsync(UserCapitalLogsPageRequestDto input)
        {
            return await _userCapitalLogsAppService.GetPageAsync(input).ConfigureAwait(false);
        }
    }
}
