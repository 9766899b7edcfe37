/*
 * Admin HTTP API for application clients that supports lookup by id, paged listing, create and
 * update, each a direct pass-through to the injected admin client service. All actions require
 * Site.Admin.ApplicationClients. Creating also requires the Create policy, and updating also
 * requires the Update policy. The controller has no delete action.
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
    /// 应用客户端
    /// </summary>
    [RemoteService(IsEnabled = true,Name = "Site")]
    [Area("site")]
    [Authorize("Site.Admin.ApplicationClients")]
    [Route("api/site/admin/application-clients")]
    public class ApplicationClientsAdminController: SiteController
    {
        /// <summary>
        /// The single dependency shared by every action; it is set in the constructor and never
        /// reassigned.
        /// </summary>
        protected readonly IApplicationClientsAdminAppService _applicationClientsAdminAppService;

        public ApplicationClientsAdminController(IApplicationClientsAdminAppService applicationClientsAdminAppService)
        {
            _applicationClientsAdminAppService = applicationClientsAdminAppService;
        }
        [HttpGet]
        [Route("{id}")]
        public virtual async Task<ApplicationClientsDto> GetAsync(Guid id)
        {
            return await _applicationClientsAdminAppService.GetAsync(id).ConfigureAwait(false);
        }
      
        /// <summary>
        /// Literal segments rank above parameter templates, so GET .../page reaches this action and
        /// not GetAsync with page taken as an id.
        /// </summary>
        [HttpGet]
        [Route("page")]
        public virtual async Task<PagedResultDto<ApplicationClientsPageResponseDto>> GetPageAsync(ApplicationClientsPageRequestDto input)
        {
            return await _applicationClientsAdminAppService.GetPageAsync(input).ConfigureAwait(false);
        }
        
        
        [HttpPost]
        [Authorize("Site.Admin.ApplicationClients.Create")]
        public virtual async Task<ApplicationClientsCreateResponseDto> InsertAsync(ApplicationClientsCreateDto input)
        {
            return await _applicationClientsAdminAppService.InsertAsync(input).ConfigureAwait(false);
        }
        
        /// <summary>
        /// The id comes from the path and the new values come from the bound input object, and both
        /// go to the service in one call.
        /// </summary>
        [HttpPut]
        [Authorize("Site.Admin.ApplicationClients.Update")]
        [Route("{id}")]
        public virtual async Task<ApplicationClientsUpdateResponseDto> UpdateAsync(Guid id,ApplicationClientsUpdateDto input)
        {
            return await _applicationClientsAdminAppService.UpdateAsync(id,input).ConfigureAwait(false);
        }
        
    }
}
