/*
 * Admin HTTP API for applications: fetch one by id, list a page, create and update, each forwarded
 * unchanged to the injected applications admin service. The class-level Site.Admin.Applications
 * policy applies to every action. The create and update actions also demand their own policy, so a
 * caller needs both. There is no delete endpoint here.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authorization;
using QuaviNia.XTime.Site.Application.Admin.Dtos;

namespace QuaviNia.XTime.Site.Application
{
    /// <summary>
    /// 应用
    /// </summary>
    [RemoteService(IsEnabled = true,Name = "Site")]
    [Area("site")]
    [Authorize("Site.Admin.Applications")]
    [Route("api/site/admin/applications")]
    public class ApplicationsAdminController: SiteController
    {
        protected readonly IApplicationsAdminAppService _applicationsAdminAppService;

        public ApplicationsAdminController(IApplicationsAdminAppService applicationsAdminAppService)
        {
            _applicationsAdminAppService = applicationsAdminAppService;
        }
        [HttpGet]
        [Route("{id}")]
        public virtual async Task<ApplicationsDto> GetAsync(Guid id)
        {
            return await _applicationsAdminAppService.GetAsync(id).ConfigureAwait(false);
        }
      
        /// <summary>
        /// A request to .../page is routed here instead of to GetAsync, because the literal segment
        /// takes precedence over the {id} parameter.
        /// </summary>
        [HttpGet]
        [Route("page")]
        public virtual async Task<PagedResultDto<ApplicationsPageResponseDto>> GetPageAsync(ApplicationsPageRequestDto input)
        {
            return await _applicationsAdminAppService.GetPageAsync(input).ConfigureAwait(false);
        }
        
        
        [HttpPost]
        [Authorize("Site.Admin.Applications.Create")]
        public virtual async Task<ApplicationsCreateResponseDto> InsertAsync(ApplicationsCreateDto input)
        {
            return await _applicationsAdminAppService.InsertAsync(input).ConfigureAwait(false);
        }
        
        /// <summary>
        /// The route id and the input object go to the service in one call, and the response is the
        /// service's update result.
        /// </summary>
        [HttpPut]
        [Authorize("Site.Admin.Applications.Update")]
        [Route("{id}")]
        public virtual async Task<ApplicationsUpdateResponseDto> UpdateAsync(Guid id,ApplicationsUpdateDto input)
        {
            return await _applicationsAdminAppService.UpdateAsync(id,input).ConfigureAwait(false);
        }
        
    }
}
