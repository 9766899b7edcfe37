/*
 * Exposes one authenticated HTTP GET endpoint at api/site/app/mystery-codes/current-user. It
 * passes the call straight to the injected app service and returns that service's ResponseData
 * wrapper unchanged, keeping no state of its own.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Auditing;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.Identity;
using Volo.Abp.Users;
using QuaviNia.XTime;
using QuaviNia.XTime.Site.Common.App.Dtos;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Content;

namespace QuaviNia.XTime.Site.Common
{
    [RemoteService(Name = "Site")]
    [Area("site")]
    [Route("api/site/app/mystery-codes")]
    [Authorize]
    public class MysteryCodesController : SiteController
    {
        protected readonly IMysteryCodesAppService _mysteryCodesAppService;

        public MysteryCodesController(IMysteryCodesAppService mysteryCodesAppService)
        {
            _mysteryCodesAppService = mysteryCodesAppService;
        }

        /// <summary>
        /// 获取当前登录人神秘代码
        /// </summary>
        [HttpGet]
        [Route("current-user", Order = 1)]
        public virtual async Task<ResponseData<MysteryCodesDto>> GetCurrentUserCodeAsync()
        {
            // No user id is passed in, so the service must work out the current user itself. The
            // class-level [Authorize] keeps anonymous callers from reaching this line.
            return await _mysteryCodesAppService.GetCurrentUserCodeAsync().ConfigureAwait(false);
        }
    }
}
