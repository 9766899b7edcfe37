/*
 * Admin HTTP API for application client versions: lookup by id, paged listing, create, update and
 * delete, each forwarded to the injected admin version service with its result returned unchanged.
 * Reads need only the class-level Site.Admin.ApplicationClientVersions policy. Writes also require
 * the matching Create, Update or Delete policy, and every applicable policy must pass.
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
    /// 应用客户端版本
    /// </summary>
    [RemoteService(IsEnabled = true,Name = "Site")]
    [Area("site")]
    [Route("api/site/admin/application-client-versions")]
    [Authorize("Site.Admin.ApplicationClientVersions")]
    public class ApplicationClientVersionsAdminController : SiteController
    {
        private readonly IApplicationClientVersionsAdminAppService _applicationClientVersionsAdminAppService;

        public ApplicationClientVersionsAdminController(IApplicationClientVersionsAdminAppService applicationClientVersionsAdminAppService)
        {
            _applicationClientVersionsAdminAppService = applicationClientVersionsAdminAppService;
        }
        
        /// <summary>
        /// Serves GET .../{id}. When the path is exactly page, the literal page route is chosen
        /// over this template, so page is never treated as an id.
        /// </summary>
        [HttpGet]
        [Route("{id}")]
        public async Task<ApplicationClientVersionsDto> SelectAsync(Guid id)
        {
            return await _applicationClientVersionsAdminAppService.SelectAsync(id).ConfigureAwait(false);
        }
        
        
        [HttpPost]
        [Authorize("Site.Admin.ApplicationClientVersions.Create")]
        public async Task<ApplicationClientVersionsCreateResponseDto> InsertAsync(ApplicationClientVersionsCreateDto input)
        {
            return await _applicationClientVersionsAdminAppService.InsertAsync(input).ConfigureAwait(false);
        }
        
        [HttpPut]
        [Route("{id}")]
        [Authorize("Site.Admin.ApplicationClientVersions.Update")]
        public async Task<ApplicationClientVersionsUpdateResponseDto> UpdateAsync(Guid id,ApplicationClientVersionsUpdateDto input)
        {
            return await _applicationClientVersionsAdminAppService.UpdateAsync(id,input).ConfigureAwait(false);
        }
        
        [HttpDelete]
        [Route("{id}")]
        [Authorize("Site.Admin.ApplicationClientVersions.Delete")]
        public async Task DeleteAsync(Guid id)
        {
            await _applicationClientVersionsAdminAppService.DeleteAsync(id).ConfigureAwait(false);
        }
        
        /// <summary>
        /// The page request is filled by model binding, not from the path. The service applies the
        /// paging, and the result is a PagedResultDto that carries the page's items together with
        /// the total count.
        /// </summary>
        [HttpGet]
        [Route("page")]
        public virtual async Task<PagedResultDto<ApplicationClientVersionsPageResponseDto>> GetPageAsync(ApplicationClientVersionsPageRequestDto input)
        {
            return await _applicationClientVersionsAdminAppService.GetPageAsync(input).ConfigureAwait(false);
        }
    }
}
