/*
 * Admin endpoint that returns the region list from the admin app service.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;
using QuaviNia.XTime.Site.Common.Admin;
using QuaviNia.XTime.Site.Common.Admin.Dtos;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace QuaviNia.XTime.Site.Common
{
    /// <summary>
    /// Has no SiteController base; the class policy keeps it to admins, unlike the public regions
    /// controller.
    /// </summary>
    [RemoteService(IsEnabled = true, Name = "Site")]
    [Area("site")]
    [Authorize("Site.Admin.Regions")]
    [Route("api/site/admin/regions")]
    public class RegionsAdminController
    {
        protected readonly IRegionsAdminAppService _regionsAdminAppService;

        public RegionsAdminController(IRegionsAdminAppService regionsAdminAppService)
        {
            _regionsAdminAppService = regionsAdminAppService;
        }

        /// <summary>
        /// Returns a whole List, not a PagedResultDto, so the input only shapes which regions come
        /// back.
        /// </summary>
        [HttpGet]
        [Route("list")]
        public virtual async Task<List<RegionsListResponseDto>> GetListAsync(RegionsListRequestDto input)
        {
            // Returns the service result unchanged.
            return await _regionsAdminAppService.GetListAsync(input).ConfigureAwait(false);
        }
    }
}
