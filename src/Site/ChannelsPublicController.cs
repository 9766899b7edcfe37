/*
 * Serves a single channel by id under api/site/public/channels by forwarding to
 * IChannelsPublicAppService. Unlike the admin routes, this controller declares no authorization
 * policy of its own.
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
using QuaviNia.XTime.Site.Site.Public.Dtos;

namespace QuaviNia.XTime.Site.Site
{
    [RemoteService(Name = "Site")]
    [Area("site")]
    
    [Route("api/site/public/channels")]
    public class ChannelsPublicController : SiteController
    {
        protected readonly IChannelsPublicAppService _channelsAppService;

        public ChannelsPublicController(IChannelsPublicAppService channelsAppService)
        {
            this._channelsAppService = channelsAppService;
        }


        [HttpGet]
        [Route("{id}")]
        public async Task<ChannelsDto> GetAsync(Guid id)
        {
            return await _channelsAppService.GetAsync(id).ConfigureAwait(false);
        }

    }
}
