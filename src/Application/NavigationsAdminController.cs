/*
 * Admin HTTP API for the navigation tree: fetch by id, paged and unpaged listing, create, update,
 * re-parent and delete, each a one-line pass-through to the injected navigation admin service.
 * Every action needs Site.Admin.Navigations, and writes add the Create, Update or Delete policy.
 * Moving a node under another parent is guarded by the same Update policy as ordinary edits.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authorization;
using QuaviNia.XTime.Site.Application.Admin.Dtos;

namespace QuaviNia.XTime.Site.Application
{
    /// <summary>
    /// 导航
    /// </summary>
    [RemoteService(IsEnabled = true,Name = "Site")]
    [Area("site")]
    [Authorize("Site.Admin.Navigations")]
    [Route("api/site/admin/navigations")]
    public class NavigationsAdminController: SiteController
    {
        protected readonly INavigationsAdminAppService _navigationsAdminAppService;

        public NavigationsAdminController(INavigationsAdminAppService navigationsAdminAppService)
        {
            _navigationsAdminAppService = navigationsAdminAppService;
        }
        [HttpGet]
        [Route("{id}")]
        public virtual async Task<NavigationsDto> GetAsync(Guid id)
        {
            return await _navigationsAdminAppService.GetAsync(id).ConfigureAwait(false);
        }
      
        [HttpGet]
        [Route("page")]
        public virtual async Task<PagedResultDto<NavigationsPageResponseDto>> GetPageAsync(NavigationsPageRequestDto input)
        {
            return await _navigationsAdminAppService.GetPageAsync(input).ConfigureAwait(false);
        }
        
        
        /// <summary>
        /// A POST to the collection root creates a navigation entry through the service's
        /// InsertSiteAsync, so the action name differs from the service method it calls.
        /// </summary>
        [HttpPost]
        [Authorize("Site.Admin.Navigations.Create")]
        public virtual async Task<NavigationsCreateResponseDto> InsertForSiteAsync(NavigationsCreateDto input)
        {
            return await _navigationsAdminAppService.InsertSiteAsync(input).ConfigureAwait(false);
        }
        
        [HttpPut]
        [Authorize("Site.Admin.Navigations.Update")]
        [Route("{id}")]
        public virtual async Task<NavigationsUpdateResponseDto> UpdateAsync(Guid id,NavigationsUpdateDto input)
        {
            return await _navigationsAdminAppService.UpdateAsync(id,input).ConfigureAwait(false);
        }
        
        /// <summary>
        /// A separate parent/{id} route keeps this change of parent from colliding with PUT
        /// .../{id}. It returns whatever list of navigation rows the service produces.
        /// </summary>
        [HttpPut]
        [Authorize("Site.Admin.Navigations.Update")]
        [Route("parent/{id}")]
        public virtual async Task<List<NavigationsPageResponseDto>> UpdateParentIdAsync(Guid id,NavigationsUpdateParentIdRequestDto input)
        {
            return await _navigationsAdminAppService.UpdateParentIdAsync(id,input).ConfigureAwait(false);
        }
        
        
        /// <summary>
        /// GET .../list returns a plain list, not a PagedResultDto, shaped by the bound request
        /// object. Because list is a literal segment, the request reaches this action ahead of
        /// GetAsync.
        /// </summary>
        [HttpGet]
        [Route("list")]
        public virtual async Task<List<NavigationsPageResponseDto>> GetListAsync(NavigationsListRequestDto input)
        {
            return await _navigationsAdminAppService.GetListAsync(input).ConfigureAwait(false);
        }
        
        [HttpDelete]
        [Authorize("Site.Admin.Navigations.Delete")]
        [Route("{id}")]
        public virtual async Task DeleteAsync(Guid id)
        {
            await _navigationsAdminAppService.DeleteAsync(id).ConfigureAwait(false);
        }
    }
}
