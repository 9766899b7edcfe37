/*
 * Public endpoint, with no authorization attribute, that forwards an SMS-based password change
 * request to the public users app service.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp;
using QuaviNia.XTime.Site.User.Public.Dtos;

namespace QuaviNia.XTime.Site.User
{
    [RemoteService(Name = "Site")]
    [Area("site")]
    [Route("api/site/public/users")]
    public class UsersPublicController : SiteController
    {
        private readonly IUsersPublicAppService _usersAppService;

        public UsersPublicController(IUsersPublicAppService usersAppService)
        {
            _usersAppService = usersAppService;
        }

        [HttpPost]
        [Route("change-password-sms")]
        public async Task<bool> ChangePasswordBySMS(ChangePasswordBySMSRequestDto input)
        {
            // The bool from the service is returned as the response body as-is.
            return await _usersAppService.ChangePasswordBySMS(input).ConfigureAwait(false);
        }
    }
}
