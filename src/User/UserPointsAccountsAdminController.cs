/*
 * Gives admins holding the Site.Admin.UserPointsAccounts policy a paged list of user points
 * accounts, built by the admin points accounts app service from the request DTO. It uses the Admin
 * DTOs, unlike the app-side points account controller.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Users;
using QuaviNia.XTime.Site.User.Admin.Dtos;

namespace QuaviNia.XTime.Site.User
{
    [RemoteService(Name = "Site")]
    [Area("site")]
    [Route("api/site/admin/user-points-accounts")]
    [Authorize("Site.Admin.UserPointsAccounts")]
    public class UserPointsAccountsAdminController : SiteController
    {
        private readonly IUserPointsAccountsAdminAppService _userPointsAccountsAdminAppService;

        public UserPointsAccountsAdminController(IUserPointsAccountsAdminAppService userPointsAccountsAdminAppService)
        {
            _userPointsAccountsAdminAppService = userPointsAccountsAdminAppService;
        }

        /// <summary>
        /// Only the page route exists here, with no by-id or write action.
        /// </summary>
        [Route("page")]
        [HttpGet]
        public virtual async Task<PagedResultDto<UserPointsAccountsPageDto>> GetPageAsync(UserPointsAccountsPageRequestDto input)
        {
            return await _userPointsAccountsAdminAppService.GetPageAsync(input).ConfigureAwait(false);
        }
    }
}
