/*
 * Exposes admin endpoints for sites under api/site/admin/sites: get by id, paged list, create and
 * update, each forwarding to ISitesAdminAppService.
 */
using System;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.ObjectMapping;
using Volo.Abp.DependencyInjection;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using QuaviNia.XTime.Site;
using QuaviNia.XTime.Site.Site.Admin.Dtos;

namespace QuaviNia.XTime.Site.Site
{
    /// <summary>
    /// Site.Admin.Sites guards every action, and create and update also require their own policy on
    /// top of it.
    /// </summary>
    [RemoteService(Name = "Site")]
    [Area("site")]
    [Authorize("Site.Admin.Sites")]
    [Route("api/site/admin/sites")]
    public class SitesAdminController : SiteController
    {
        protected readonly ISitesAdminAppService _sitesAdminAppService;

        public SitesAdminController(ISitesAdminAppService sitesAdminAppService)
        {
            this._sitesAdminAppService = sitesAdminAppService;
        }


        [HttpGet]
        [Route("{id}")]
        public async Task<SitesDto> GetAsync(Guid id)
        {
            return await _sitesAdminAppService.GetAsync(id).ConfigureAwait(false);
        }

        /// <summary>
        /// The literal "page" route wins over {id}, so api/site/admin/sites/page reaches this
        /// method and not GetAsync.
        /// </summary>
        [HttpGet]
        [Route("page")]
        public async Task<PagedResultDto<SitesPageDto>> GetPageAsync(SitesPageRequestDto input)
        {
            return await _sitesAdminAppService.GetPageAsync(input).ConfigureAwait(false);
        }

        [HttpPost]
        [Authorize("Site.Admin.Sites.Create")]
        public async Task<SitesCreateResponseDto> InsertAsync(SitesCreateDto input)
        {
            return await _sitesAdminAppService.InsertAsync(input).ConfigureAwait(false);
        }

        /// <summary>
        /// The site to change is taken from the route id, and the changes come from the body DTO.
        /// </summary>
        [HttpPut]
        [Authorize("Site.Admin.Sites.Update")]
        [Route("{id}")]
        public async Task<SitesUpdateResponseDto> UpdateAsync(Guid id, SitesUpdateDto input)
        {
            return await _sitesAdminAppService.UpdateAsync(id, input).ConfigureAwait(false);
        }

    }
}
