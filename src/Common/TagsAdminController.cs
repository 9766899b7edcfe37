/*
 * Admin endpoints for tags that get one by id, list a page, create and update. Every action awaits
 * the admin app service and returns its DTO. A class-wide policy guards all actions, and create
 * and update each add their own policy.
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
    [Authorize("Site.Admin.Tags")]
    [Route("api/site/admin/tags")]
    public class TagsAdminController : SiteController
    {
        protected readonly ITagsAdminAppService _tagsAdminAppService;

        public TagsAdminController(ITagsAdminAppService tagsAdminAppService)
        {
            _tagsAdminAppService = tagsAdminAppService;
        }

        /// <summary>
        /// The id segment is unconstrained, so a value that is not a Guid fails binding.
        /// </summary>
        [HttpGet]
        [Route("{id}")]
        public virtual async Task<TagsDto> GetAsync(Guid id)
        {
            return await _tagsAdminAppService.GetAsync(id).ConfigureAwait(false);
        }

        /// <summary>
        /// The literal "page" beats "{id}" in routing, so GET .../page lists instead of looking up
        /// an id.
        /// </summary>
        [HttpGet]
        [Route("page")]
        public virtual async Task<PagedResultDto<TagsPageDto>> GetPageAsync(TagsPageRequestDto input)
        {
            return await _tagsAdminAppService.GetPageAsync(input).ConfigureAwait(false);
        }

        /// <summary>
        /// Needs both Site.Admin.Tags and Site.Admin.Tags.Create.
        /// </summary>
        [HttpPost]
        [Authorize("Site.Admin.Tags.Create")]
        public virtual async Task<TagsCreateResponseDto> InsertAsync(TagsCreateDto input)
        {
            return await _tagsAdminAppService.InsertAsync(input).ConfigureAwait(false);
        }

        /// <summary>
        /// Needs Site.Admin.Tags plus Site.Admin.Tags.Update; the id travels in the route and the
        /// fields in the body DTO.
        /// </summary>
        [HttpPut]
        [Authorize("Site.Admin.Tags.Update")]
        [Route("{id}")]
        public virtual async Task<TagsUpdateResponseDto> UpdateAsync(Guid id, TagsUpdateDto input)
        {
            return await _tagsAdminAppService.UpdateAsync(id, input).ConfigureAwait(false);
        }
    }
}
