/*
 * Endpoints for a signed-in user: fetch the caller's own profile and post a phone-password
 * request, both forwarded to the users app service.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp;
using QuaviNia.XTime.Site.User.App.Dtos;

namespace QuaviNia.XTime.Site.User
{
    [RemoteService(Name = "Site")]
    [Area("site")]
    [Route("api/site/app/users")]
    [Authorize]
    public class UsersController : SiteController
    {
        private readonly IUsersAppService _usersAppService;

        public UsersController(IUsersAppService usersAppService)
        {
            _usersAppService = usersAppService;
        }

        [HttpGet]
        [Route("current-user")]
        public async Task<CurrentUserDto> GetCurrentUserAsync()
        {
            return await _usersAppService.GetCurrentUserAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Returns no body, so a failure from the service is the only sign that the request did not
        /// succeed.
        /// </summary>
        [HttpPost]
        [Route("phone-password")]
        public async Task SetPhonePassword(SetPasswordPhoneRequestDto input)
        {
           await _usersAppService.SetPhonePassword(input).ConfigureAwait(false);
        }
    }
}
