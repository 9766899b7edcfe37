/*
 * Offers a single paged navigation listing, with no Authorize attribute on the controller. It
 * passes the bound request object to the public navigation service and returns that service's
 * PagedResultDto unchanged. Unlike the admin and host controllers, it has no id lookup.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc;
using QuaviNia.XTime.Site.Application.Public.Dtos;

namespace QuaviNia.XTime.Site.Application
{
    /// <summary>
    /// 导航
    /// </summary>
    [RemoteService(IsEnabled = true,Name = "Site")]
    [Area("site")]
    [Route("api/site/public/navigations")]
    public class NavigationsPublicController: SiteController
    {
        protected readonly INavigationsPublicAppService _navigationsPublicAppService;

        public NavigationsPublicController(INavigationsPublicAppService navigationsPublicAppService)
        {
            _navigationsPublicAppService = navigationsPublicAppService;
        }
      
        /// <summary>
        /// The only route in this controller; all of its parameters come from model binding.
        /// </summary>
        [HttpGet]
        [Route("page")]
        public virtual async Task<PagedResultDto<NavigationsPageResponseDto>> GetPageAsync(NavigationsPageRequestDto input)
        {
            return await _navigationsPublicAppService.GetPageAsync(input).ConfigureAwait(false);
        }
        
    }
}
