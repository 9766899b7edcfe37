/*
 * Exposes one anonymous-access GET endpoint that passes a channel-tag paging request to the public
 * app service and returns its paged result unchanged.
 */
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using Volo.Abp;
using QuaviNia.XTime.Site.Common.Public;
using QuaviNia.XTime.Site.Common.Public.Dtos;
using Volo.Abp.Application.Dtos;

namespace QuaviNia.XTime.Site.Common
{
    /// <summary>
    /// Carries no [Authorize] attribute and no SiteController base, so no authentication is
    /// required by this class itself.
    /// </summary>
    [RemoteService(IsEnabled = true, Name = "Site")]
    [Area("site")]
    [Route("api/site/public/channel-tags")]
    public class ChannelTagsPublicController
    {
        protected readonly IChannelTagsPublicAppService _channelTagsPublicAppService;

        public ChannelTagsPublicController(IChannelTagsPublicAppService channelTagsPublicAppService)
        {
            _channelTagsPublicAppService = channelTagsPublicAppService;
        }

        [HttpGet]
        [Route("page")]
        public async Task<PagedResultDto<ChannelTagsPageDto>> GetPageAsync(ChannelTagsPageRequestDto input)
        {
            // Pure pass-through: paging, filtering and any empty-page handling are decided by the
            // app service.
            return await _channelTagsPublicAppService.GetPageAsync(input).ConfigureAwait(false);
        }
    }
}
