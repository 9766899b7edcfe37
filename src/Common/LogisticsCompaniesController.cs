/*
 * Admin HTTP surface for logistics companies that reads one by id, lists a page, creates and
 * updates. Each action awaits the admin app service and returns its DTO as is. A class-wide policy
 * guards every action, and writes also need their own narrower policy.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp;
using QuaviNia.XTime.Site.Common.Admin.Dtos;
using QuaviNia.XTime.Site.Common.Admin;
using Volo.Abp.Application.Dtos;

namespace QuaviNia.XTime.Site.Common
{
    [RemoteService(IsEnabled = true, Name = "Site")]
    [Area("site")]
    [Authorize("Site.Admin.LogisticsCompanies")]
    [Route("api/site/admin/logistics-companies")]
    public class LogisticsCompaniesController : SiteController
    {
        protected readonly ILogisticsCompaniesAdminAppService _logisticsCompaniesAdminAppService;

        public LogisticsCompaniesController(ILogisticsCompaniesAdminAppService logisticsCompaniesAdminAppService)
        {
            _logisticsCompaniesAdminAppService = logisticsCompaniesAdminAppService;
        }

        /// <summary>
        /// The id segment has no route constraint, so a non-Guid value fails model binding and is
        /// not turned into a Guid.
        /// </summary>
        [HttpGet]
        [Route("{id}")]
        public virtual async Task<LogisticsCompaniesDto> GetAsync(Guid id)
        {
            return await _logisticsCompaniesAdminAppService.GetAsync(id).ConfigureAwait(false);
        }

        /// <summary>
        /// The literal "page" segment outranks the "{id}" parameter in routing, so GET .../page
        /// reaches this action, not GetAsync.
        /// </summary>
        [HttpGet]
        [Route("page")]
        public virtual async Task<PagedResultDto<LogisticsCompaniesPageDto>> GetPageAsync(LogisticsCompaniesPageRequestDto input)
        {
            return await _logisticsCompaniesAdminAppService.GetPageAsync(input).ConfigureAwait(false);
        }

        /// <summary>
        /// A caller needs both Site.Admin.LogisticsCompanies and
        /// Site.Admin.LogisticsCompanies.Create.
        /// </summary>
        [HttpPost]
        [Authorize("Site.Admin.LogisticsCompanies.Create")]
        public virtual async Task<LogisticsCompaniesCreateResponseDto> InsertAsync(LogisticsCompaniesCreateDto input)
        {
            return await _logisticsCompaniesAdminAppService.InsertAsync(input).ConfigureAwait(false);
        }

        /// <summary>
        /// The id comes from the route and the changes from the input DTO; the service receives
        /// both separately.
        /// </summary>
        [HttpPut]
        [Authorize("Site.Admin.LogisticsCompanies.Update")]
        [Route("{id}")]
        public virtual async Task<LogisticsCompaniesUpdateResponseDto> UpdateAsync(Guid id, LogisticsCompaniesUpdateDto input)
        {
            return await _logisticsCompaniesAdminAppService.UpdateAsync(id, input).ConfigureAwait(false);
        }
    }
}
