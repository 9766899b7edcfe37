/*
 * Maps admin brand operations under api/site/admin/brands onto the brands admin app service, and
 * each action awaits the service and returns its result unchanged. The class-level policy applies
 * to every action, and create, update and delete also name their own policy. Writes therefore need
 * both policies, while reads need only the class one.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using QuaviNia.XTime.Site.Site.Admin.Dtos;

namespace QuaviNia.XTime.Site.Site
{
    [RemoteService(Name = "Site")]
    [Area("site")]
    [Authorize("Site.Admin.Brands")]
    [Route("api/site/admin/brands")]
    public class BrandsAdminController : SiteController
    {
        protected readonly IBrandsAdminAppService _brandsAdminAppService;

        public BrandsAdminController(IBrandsAdminAppService brandsAdminAppService)
        {
            _brandsAdminAppService = brandsAdminAppService;
        }

        [HttpGet]
        [Route("{id}")]
        public virtual async Task<BrandsDto> GetAsync(Guid id)
        {
            return await _brandsAdminAppService.GetAsync(id).ConfigureAwait(false);
        }

        /// <summary>
        /// ASP.NET Core ranks the literal page segment above the {id} parameter, so GET page
        /// reaches this action instead of failing to parse as a Guid.
        /// </summary>
        [HttpGet]
        [Route("page")]
        public virtual async Task<PagedResultDto<BrandsPageDto>> GetPageAsync(BrandsPageRequestDto input)
        {
            return await _brandsAdminAppService.GetPageAsync(input).ConfigureAwait(false);
        }

        [HttpPost]
        [Authorize("Site.Admin.Brands.Create")]
        public virtual async Task<BrandsCreateResponseDto> InsertAsync(BrandsCreateDto input)
        {
            return await _brandsAdminAppService.InsertAsync(input).ConfigureAwait(false);
        }

        [HttpPut]
        [Route("{id}")]
        [Authorize("Site.Admin.Brands.Update")]
        public virtual async Task<BrandsUpdateResponseDto> UpdateAsync(Guid id, BrandsUpdateDto input)
        {
            return await _brandsAdminAppService.UpdateAsync(id, input).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns no content on success, and any rule about what may be deleted lives in the
        /// service.
        /// </summary>
        [HttpDelete]
        [Route("{id}")]
        [Authorize("Site.Admin.Brands.Delete")]
        public virtual async Task DeleteAsync(Guid id)
        {
            await _brandsAdminAppService.DeleteAsync(id).ConfigureAwait(false);
        }
    }
}
