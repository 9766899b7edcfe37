/*
 * Admin HTTP API for third-party app configuration records: lookup by id, paged listing, create
 * and update, each forwarded to the injected admin service with its result returned as is. Every
 * action requires Site.Admin.ThirdPartyAppConfigs, and create and update also need their own
 * policy. No delete action is exposed.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authorization;
using QuaviNia.XTime.Site.Common.Admin.Dtos;

namespace QuaviNia.XTime.Site.Common
{
    /// <summary>
    /// 第三方应用配置
    /// </summary>
    [RemoteService(IsEnabled = true,Name = "Site")]
    [Area("site")]
    [Authorize("Site.Admin.ThirdPartyAppConfigs")]
    [Route("api/site/admin/third-party-app-configs")]
    public class ThirdPartyAppConfigsAdminController: SiteController
    {
        protected readonly IThirdPartyAppConfigsAdminAppService _thirdPartyAppConfigsAdminAppService;

        public ThirdPartyAppConfigsAdminController(IThirdPartyAppConfigsAdminAppService thirdPartyAppConfigsAdminAppService)
        {
            _thirdPartyAppConfigsAdminAppService = thirdPartyAppConfigsAdminAppService;
        }
        /// <summary>
        /// Named SelectAsync but bound to GET .../{id}; the literal page route is matched before
        /// this template.
        /// </summary>
        [HttpGet]
        [Route("{id}")]
        public virtual async Task<ThirdPartyAppConfigsDto> SelectAsync(Guid id)
        {
            return await _thirdPartyAppConfigsAdminAppService.SelectAsync(id).ConfigureAwait(false);
        }
      
        [HttpGet]
        [Route("page")]
        public virtual async Task<PagedResultDto<ThirdPartyAppConfigsPageResponseDto>> GetPageAsync(ThirdPartyAppConfigsPageRequestDto input)
        {
            return await _thirdPartyAppConfigsAdminAppService.GetPageAsync(input).ConfigureAwait(false);
        }
        
        
        /// <summary>
        /// A POST to the collection root that requires both the class policy and the Create policy.
        /// </summary>
        [HttpPost]
        [Authorize("Site.Admin.ThirdPartyAppConfigs.Create")]
        public virtual async Task<ThirdPartyAppConfigsCreateResponseDto> InsertAsync(ThirdPartyAppConfigsCreateDto input)
        {
            return await _thirdPartyAppConfigsAdminAppService.InsertAsync(input).ConfigureAwait(false);
        }
        
        /// <summary>
        /// The declared return type is the create response DTO, which is what the service's
        /// UpdateAsync hands back, so callers of PUT receive that shape.
        /// </summary>
        [HttpPut]
        [Authorize("Site.Admin.ThirdPartyAppConfigs.Update")]
        [Route("{id}")]
        public virtual async Task<ThirdPartyAppConfigsCreateResponseDto> UpdateAsync(Guid id,ThirdPartyAppConfigsUpdateDto input)
        {
            return await _thirdPartyAppConfigsAdminAppService.UpdateAsync(id,input).ConfigureAwait(false);
        }
        
    }
}
