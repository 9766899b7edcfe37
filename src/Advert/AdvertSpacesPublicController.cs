/*
 * Serves advert lists without any authorization attribute, in two forms that differ only in route
 * (adverts vs adverts-code) and request DTO type. Both return the same response type from the
 * injected public application service.
 */
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using Volo.Abp;
using QuaviNia.XTime.Site.Advert.Public.Dtos;

namespace QuaviNia.XTime.Site.Advert
{
    [RemoteService(Name = "Site")]
    [Area("site")]
    [Route("api/site/public/advert-spaces")]
    public class AdvertSpacesPublicController : SiteController
    {
        protected readonly IAdvertSpacesPublicAppService _advertSpacesPublicAppService;

        public AdvertSpacesPublicController(IAdvertSpacesPublicAppService advertSpacesPublicAppService)
        {
            _advertSpacesPublicAppService = advertSpacesPublicAppService;
        }

        /// <summary>
        /// 查询广告列表【不分页】
        /// </summary>
        [HttpGet]
        [Route("adverts")]
        public virtual async Task<AdvertSpaceAdvertsResponseDto> SelectAdvertAsync(AdvertSpaceAdvertsRequestDto input)
        {
            return await _advertSpacesPublicAppService.SelectAdvertAsync(input).ConfigureAwait(false);
        }

        /// <summary>
        /// 广告位编码查询广告列表
        /// </summary>
        [HttpGet]
        [Route("adverts-code")]
        public virtual async Task<AdvertSpaceAdvertsResponseDto> SelectAdvertAsync(AdvertSpaceCodeAdvertsRequestDto input)
        {
            // This action shares its name with the method above. The distinct route and parameter
            // type keep the two endpoints apart, and the parameter type selects the matching
            // service overload at compile time.
            return await _advertSpacesPublicAppService.SelectAdvertAsync(input).ConfigureAwait(false);
        }
    }
}
