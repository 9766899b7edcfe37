using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using QuaviNia.XTime.Site.Site.Public.Dtos;

namespace QuaviNia.XTime.Site.Site
{
    /// <summary>
    /// Read-only public counterpart of the admin brand routes: one brand by id and a paged list,
    /// both forwarded to the public brands app service and typed with the Public DTOs. No
    /// authorization attribute is applied.
    /// </summary>
    [RemoteService(Name = "Site")]
    [Area("site")]
    [Route("api/site/public/brands")]
    public class BrandsPublicController : SiteController
    {
        protected readonly IBrandsPublicAppService _brandsPublicAppService;

        public BrandsPublicController(IBrandsPublicAppService brandsPublicAppService)
        {
            _brandsPublicAppService = brandsPublicAppService;
        }

        [HttpGet]
        [Route("{id}")]
        public virtual async Task<BrandsDto> GetAsync(Guid id)
        {
            return await _brandsPublicAppService.GetAsync(id).ConfigureAwait(false);
        }

        /// <summary>
        /// The literal page segment outranks {id}, so both GET routes coexist.
        /// </summary>
        [HttpGet]
        [Route("page")]
        public virtual async Task<PagedResultDto<BrandsPageDto>> GetPageAsync(BrandsPageRequestDto input)
        {
            return await _brandsPublicAppService.GetPageAsync(input).ConfigureAwait(false);
        }
    }
}
