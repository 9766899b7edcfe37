/*
 * Host-level counterpart to the admin navigation API that exposes the same operations under
 * api/site/host/navigations and delegates each one to the injected host navigation service. Access
 * is governed by the Site.Host.Navigations policy family instead of Site.Admin, with Create,
 * Update and Delete policies layered on the matching writes. Unlike the admin controller, creation
 * calls the service's plain InsertAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authorization;
using QuaviNia.XTime.Site.Application.Host.Dtos;

namespace QuaviNia.XTime.Site.Application
{
    /// <summary>
    /// 导航
    /// </summary>
    [RemoteService(IsEnabled = true,Name = "Site")]
    [Area("site")]
    [Authorize("Site.Host.Navigations")]
    [Route("api/site/host/navigations")]
    public class NavigationsHostController: SiteController
    {
        /// <summary>
        /// The only collaborator: every action forwards its arguments here and returns the
        /// service's result without changes.
        /// </summary>
        protected readonly INavigationsHostAppService _navigationsHostAppService;

        public NavigationsHostController(INavigationsHostAppService navigationsHostAppService)
        {
            _navigationsHostAppService = navigationsHostAppService;
        }
        [HttpGet]
        [Route("{id}")]
        public virtual async Task<NavigationsDto> GetAsync(Guid id)
        {
            return await _navigationsHostAppService.GetAsync(id).ConfigureAwait(false);
        }
      
        /// <summary>
        /// The literal page outranks {id}, so this path never reaches GetAsync. The response is a
        /// PagedResultDto holding the page's items and the total count.
        /// </summary>
        [HttpGet]
        [Route("page")]
        public virtual async Task<PagedResultDto<NavigationsPageResponseDto>> GetPageAsync(NavigationsPageRequestDto input)
        {
            return await _navigationsHostAppService.GetPageAsync(input).ConfigureAwait(false);
        }
        
        
        [HttpPost]
        [Authorize("Site.Host.Navigations.Create")]
        public virtual async Task<NavigationsCreateResponseDto> InsertAsync(NavigationsCreateDto input)
        {
            return await _navigationsHostAppService.InsertAsync(input).ConfigureAwait(false);
        }
        
        [HttpPut]
        [Authorize("Site.Host.Navigations.Update")]
        [Route("{id}")]
        public virtual async Task<NavigationsUpdateResponseDto> UpdateAsync(Guid id,NavigationsUpdateDto input)
        {
            return await _navigationsHostAppService.UpdateAsync(id,input).ConfigureAwait(false);
        }
        
        /// <summary>
        /// Re-parenting shares the Site.Host.Navigations.Update policy with UpdateAsync but uses
        /// the parent/{id} route, so the two PUT routes stay distinct.
        /// </summary>
        [HttpPut]
        [Authorize("Site.Host.Navigations.Update")]
        [Route("parent/{id}")]
        public virtual async Task<List<NavigationsPageResponseDto>> UpdateParentIdAsync(Guid id,NavigationsUpdateParentIdRequestDto input)
        {
            return await _navigationsHostAppService.UpdateParentIdAsync(id,input).ConfigureAwait(false);
        }
        
        
        [HttpGet]
        [Route("list")]
        public virtual async Task<List<NavigationsPageResponseDto>> GetListAsync(NavigationsListRequestDto input)
        {
            return await _navigationsHostAppService.GetListAsync(input).ConfigureAwait(false);
        }
        
        /// <summary>
        /// Requires both the class policy and the Delete policy, and returns no body.
        /// </summary>
        [HttpDelete]
        [Authorize("Site.Host.Navigations.Delete")]
        [Route("{id}")]
        public virtual async Task DeleteAsync(Guid id)
        {
            await _navigationsHostAppService.DeleteAsync(id).ConfigureAwait(false);
        }
    }
}
