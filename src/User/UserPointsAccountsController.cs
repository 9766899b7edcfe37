/*
 * Returns the points account of the signed-in caller through the points accounts app service. No
 * id or input is taken, so which account comes back is decided inside the service.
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
    [RemoteService(Name = "Site")]
    [Area("site")]
    [Route("api/site/app/user-points-accounts")]
    [Authorize]
    public class UserPointsAccountsController : SiteController
    {
        private readonly IUserPointsAccountsAppService _userPointsAccountsAppService;

        public UserPointsAccountsController(IUserPointsAccountsAppService userPointsAccountsAppService)
        {
            _userPointsAccountsAppService= userPointsAccountsAppService;
        }

        /// <summary>
        /// The fixed current-user segment stands where an id would be, so this route gives a caller
        /// no way to name another user's account.
        /// </summary>
        [Route("current-user")]
        [HttpGet]
        public virtual async Task<UserPointsAccountsDto> SelectCurrentAsync()
        {
            return await _userPointsAccountsAppService.SelectCurrentAsync().ConfigureAwait(false);
        }
    }
}
