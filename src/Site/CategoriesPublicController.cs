/*
 * Public read-only category routes: a paged list and one category by id, both forwarded to the
 * public categories app service with no authorization attribute.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using QuaviNia.XTime.Site.Site.Public.Dtos;

namespace QuaviNia.XTime.Site.Site
{
    [RemoteService(Name = "Site")]
    [Area("site")]
    [Route("api/site/public/categories")]
    public class CategoriesPublicController : SiteController
    {
        protected readonly ICategoriesPublicAppService _categoriesPublicAppService;

        public CategoriesPublicController(ICategoriesPublicAppService categoriesPublicAppService)
        {
            _categoriesPublicAppService = categoriesPublicAppService;
        }


        /// <summary>
        /// The literal page is matched ahead of {id}, so this route and the by-id GET coexist.
        /// </summary>
        [HttpGet]
        [Route("page")]
        public async Task<PagedResultDto<CategoriesPageDto>> GetPageAsync(CategoriesPageRequestDto input)
        {
            return await _categoriesPublicAppService.GetPageAsync(input).ConfigureAwait(false);
        }

        /// <summary>
        /// The action and the service method are named SelectAsync rather than GetAsync, but the
        /// route is still GET {id}.
        /// </summary>
        [HttpGet]
        [Route("{id}")]
        public virtual async Task<CategoriesDto> SelectAsync(Guid id)
        {
            return await _categoriesPublicAppService.SelectAsync(id).ConfigureAwait(false);
        }
    }
}
