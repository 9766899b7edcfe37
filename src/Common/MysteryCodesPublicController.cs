/*
 * Anonymous mystery-code endpoints: look up a code, create a normal code, obtain a scene code and
 * check one. Each action awaits the public app service and returns its result unchanged.
 */
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using Volo.Abp;
using QuaviNia.XTime.Site.Common.Public;
using QuaviNia.XTime.Site.Common.Public.Dtos;

namespace QuaviNia.XTime.Site.Common
{
    /// <summary>
    /// No [Authorize] here, so these actions need no sign-in, unlike the app controller on
    /// api/site/app/mystery-codes.
    /// </summary>
    [RemoteService(IsEnabled = true, Name = "Site")]
    [Area("site")]
    [Route("api/site/public/mystery-codes")]
    public class MysteryCodesPublicController : SiteController
    {
        protected readonly IMysteryCodesPublicAppService _mysteryCodesAppService;

        public MysteryCodesPublicController(IMysteryCodesPublicAppService mysteryCodesAppService)
        {
            _mysteryCodesAppService = mysteryCodesAppService;
        }

        /// <summary>
        /// Routing prefers literal segments, so GET .../scene-code goes to GetSceneCodeAsync rather
        /// than to this action with code "scene-code".
        /// </summary>
        [HttpGet]
        [Route("{code}")]
        public virtual async Task<MysteryCodesDto> GetAsync(string code)
        {
            return await _mysteryCodesAppService.GetAsync(code).ConfigureAwait(false);
        }

        /// <summary>
        /// Posts to the bare route, so it is the only POST on this controller.
        /// </summary>
        [HttpPost]
        public virtual async Task<MysteryCodesCreateResponseDto> InsertNormalAsync(MysteryCodesCreateDto input)
        {
            return await _mysteryCodesAppService.InsertNormalAsync(input).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns a plain string, not a DTO.
        /// </summary>
        [HttpGet]
        [Route("scene-code")]
        public virtual async Task<string> GetSceneCodeAsync()
        {
            return await _mysteryCodesAppService.GetSceneCodeAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// The code is not in the route template, so it binds from the query string, e.g.
        /// .../scene-code-check?code=abc.
        /// </summary>
        [HttpGet]
        [Route("scene-code-check")]
        public virtual async Task<CheckSceneCodeResponseDto> CheckSceneCodeAsync(string code)
        {
            return await _mysteryCodesAppService.CheckSceneCodeAsync(code).ConfigureAwait(false);
        }
    }
}
