/*
 * Lets any authenticated caller change a password: a POST to api/site/app/account/change-password
 * hands its request to the injected accounts application service and returns that service's
 * boolean unchanged.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.DependencyInjection;
using QuaviNia.XTime.Site;
using QuaviNia.XTime.Site.Account;
using QuaviNia.XTime.Site.Account.App.Dtos;

namespace QuaviNia.XTime.Site.Account
{
    [RemoteService(Name = "Site")]
    [Area("site")]
    [Route("api/site/app/account")]
    [Authorize]
    public class AccountController : SiteController
    {
        private readonly IAccountsAppService _accountAppService;
        public AccountController(IAccountsAppService accountAppService)
        {
            _accountAppService = accountAppService;
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        [HttpPost]
        [Route("change-password")]
        public async Task<bool> ChangePassworAsync(ChangePassowordRequestDto input)
        {
            // ConfigureAwait(false) lets the continuation resume on any thread; this action adds
            // no checks of its own.
            return await _accountAppService.ChangePassworAsync(input).ConfigureAwait(false);
        }
    }
}
