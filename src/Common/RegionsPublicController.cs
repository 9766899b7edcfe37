/*
 * Anonymous endpoint that returns the region list from the public app service.
 */
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;
using QuaviNia.XTime.Site.Common.Public;
using QuaviNia.XTime.Site.Common.Public.Dtos;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace QuaviNia.XTime.Site.Common
{
    /// <summary>
    /// Has no [Authorize] and no SiteController base, so any caller may reach it.
    /// </summary>
    [RemoteService(IsEnabled = true, Name = "Site")]
    [Area("site")]
    [Route("api/site/public/regions")]
    public class RegionsPublicController
    {
        protected readonly IRegionsPublicAppService _regionsPublicAppService;

        public RegionsPublicController(IRegionsPublicAppService regionsPublicAppService)
        {
            _regionsPublicAppService = regionsPublicAppService;
        }

        /// <summary>
        /// DTO names match the admin controller but come from the Public.Dtos namespace, so the two
        /// shapes can differ.
        /// </summary>
        [HttpGet]
        [Route("list")]
        public virtual async Task<List<RegionsListResponseDto>> GetListAsync(RegionsListRequestDto input)
        {
            return await _regionsPublicAppService.GetListAsync(input).ConfigureAwait(false);
        }
    }
}
