/*
 * Lets a signed-in app user fetch their own mystery code and write off a scene code. Both actions
 * only await the app service and return its result.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using Volo.Abp;
using QuaviNia.XTime.Site.Common.App;
using QuaviNia.XTime.Site.Common.App.Dtos;
using QuaviNia.XTime.Site.Enum;

namespace QuaviNia.XTime.Site.Common
{
    [RemoteService(IsEnabled = true, Name = "Site")]
    [Area("site")]
    [Route("api/site/app/mystery-codes")]
    [Authorize]
    public class MysteryCodesAppController : SiteController
    {
        protected readonly IMysteryCodesAppService _mysteryCodesAppService;

        public MysteryCodesAppController(IMysteryCodesAppService mysteryCodesAppService)
        {
            _mysteryCodesAppService = mysteryCodesAppService;
        }

        /// <summary>
        /// Takes no parameter, so the app service works out whose code to return.
        /// </summary>
        [HttpGet]
        [Route("current-user")]
        public virtual async Task<MysteryCodesDto> GetCurrentUserCodeAsync()
        {
            return await _mysteryCodesAppService.GetCurrentUserCodeAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Responds with a SceneCodeStatus enum value rather than a DTO; the outcome of the
        /// write-off is encoded in that value.
        /// </summary>
        [HttpPost]
        [Route("scene-code-write-off")]
        public virtual async Task<SceneCodeStatus> WriteOffSceneCodeAsync(WriteOffSceneCodeRequestDto input)
        {
            return await _mysteryCodesAppService.WriteOffSceneCodeAsync(input).ConfigureAwait(false);
        }
    }
}
