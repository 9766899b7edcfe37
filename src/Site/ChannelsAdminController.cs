/*
 * Exposes admin CRUD endpoints for channels under api/site/admin/channels, and each action
 * forwards to IChannelsAdminAppService and returns its DTO unchanged.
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
    /// The class-level Site.Admin.Channels policy applies to every action, and the actions that add
    /// their own policy require both policies to pass.
    /// </summary>
    [RemoteService(Name = "Site")]
    [Area("site")]
    [Authorize("Site.Admin.Channels")]
    [Route("api/site/admin/channels")]
    public class ChannelsAdminController : SiteController
    {
        protected readonly IChannelsAdminAppService _channelsAdminAppService;

        public ChannelsAdminController(IChannelsAdminAppService channelsAdminAppService)
        {
            this._channelsAdminAppService = channelsAdminAppService;
        }


        [HttpGet]
        [Route("{id}")]
        public async Task<ChannelsDto> GetAsync(Guid id)
        {
            return await _channelsAdminAppService.GetAsync(id).ConfigureAwait(false);
        }

        /// <summary>
        /// A GET to api/site/admin/channels/page comes here and not to GetAsync, because the
        /// literal segment "page" takes precedence over the {id} parameter.
        /// </summary>
        [HttpGet]
        [Route("page")]
        public async Task<PagedResultDto<ChannelsPageDto>> GetPageAsync(ChannelsPageRequestDto input)
        {
            return await _channelsAdminAppService.GetPageAsync(input).ConfigureAwait(false);
        }

        /// <summary>
        /// A POST to the base route creates a channel and needs the Create policy in addition to
        /// the class policy.
        /// </summary>
        [HttpPost]
        [Authorize("Site.Admin.Channels.Create")]
        public async Task<ChannelsCreateResponseDto> InsertAsync(ChannelsCreateDto input)
        {
            return await _channelsAdminAppService.InsertAsync(input).ConfigureAwait(false);
        }

        /// <summary>
        /// The id comes from the route, while the new field values come from the input DTO.
        /// </summary>
        [HttpPut]
        [Authorize("Site.Admin.Channels.Update")]
        [Route("{id}")]
        public async Task<ChannelsUpdateResponseDto> UpdateAsync(Guid id, ChannelsUpdateDto input)
        {
            return await _channelsAdminAppService.UpdateAsync(id, input).ConfigureAwait(false);
        }

        /// <summary>
        /// A delete needs both the class-level policy and Site.Admin.Channels.Delete.
        /// </summary>
        [HttpDelete]
        [Authorize("Site.Admin.Channels.Delete")]
        [Route("{id}")]
        public async Task<ChannelsDeleteResponseDto> DeleteAsync(Guid id)
        {
            return await _channelsAdminAppService.DeleteAsync(id).ConfigureAwait(false);
        }

    }
}
