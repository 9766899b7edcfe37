/*
 * Maps admin category operations under api/site/admin/categories onto the categories admin app
 * service, and each action awaits the service and returns what it returns. Every action needs the
 * class policy, and create, update and delete also need their own policy. A caller granted only
 * the class policy can read but not write.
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
    [Authorize("Site.Admin.Categories")]
    [Route("api/site/admin/categories")]
    public class CategoriesAdminController : SiteController
    {
        protected readonly ICategoriesAdminAppService _categoriesAdminAppService;

        public CategoriesAdminController(ICategoriesAdminAppService categoriesAdminAppService)
        {
            _categoriesAdminAppService = categoriesAdminAppService;
        }

        [HttpGet]
        [Route("{id}")]
        public virtual async Task<CategoriesDto> GetAsync(Guid id)
        {
            return await _categoriesAdminAppService.GetAsync(id).ConfigureAwait(false);
        }

        /// <summary>
        /// Routing ranks the literal page above {id}, so this route is not taken for a Guid lookup.
        /// </summary>
        [HttpGet]
        [Route("page")]
        public virtual async Task<PagedResultDto<CategoriesPageDto>> GetPageAsync(CategoriesPageRequestDto input)
        {
            return await _categoriesAdminAppService.GetPageAsync(input).ConfigureAwait(false);
        }

        [HttpPost]
        [Authorize("Site.Admin.Categories.Create")]
        public virtual async Task<CategoriesCreateResponseDto> InsertAsync(CategoriesCreateDto input)
        {
            return await _categoriesAdminAppService.InsertAsync(input).ConfigureAwait(false);
        }

        /// <summary>
        /// The id is bound from the route and the update data from the body, and both go to the
        /// service together.
        /// </summary>
        [HttpPut]
        [Route("{id}")]
        [Authorize("Site.Admin.Categories.Update")]
        public virtual async Task<CategoriesUpdateResponseDto> UpdateAsync(Guid id, CategoriesUpdateDto input)
        {
            return await _categoriesAdminAppService.UpdateAsync(id, input).ConfigureAwait(false);
        }

        /// <summary>
        /// Nothing is returned, so success is an empty response and failures come from the service.
        /// </summary>
        [HttpDelete]
        [Route("{id}")]
        [Authorize("Site.Admin.Categories.Delete")]
        public virtual async Task DeleteAsync(Guid id)
        {
            await _categoriesAdminAppService.DeleteAsync(id).ConfigureAwait(false);
        }
    }
}
