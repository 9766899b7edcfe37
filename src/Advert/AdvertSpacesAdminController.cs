/*
 * Serves the admin HTTP API for advert spaces under api/site/admin/advert-spaces. Each action
 * passes its route and request values to the injected admin application service and returns the
 * result unchanged. The class-level policy gates every action, and create, update and delete also
 * demand their own policy, so a write needs both. Read, update and delete share the {id} template
 * and are told apart only by HTTP verb.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using QuaviNia.XTime.Site.Advert.Admin.Dtos;

namespace QuaviNia.XTime.Site.Advert
{
    [RemoteService(Name = "Site")]
    [Area("site")]
    [Authorize("Site.Admin.AdvertSpaces")]
    [Route("api/site/admin/advert-spaces")]
    public class AdvertSpacesAdminController : SiteController
    {
        protected readonly IAdvertSpacesAdminAppService _advertSpacesAdminAppService;

        public AdvertSpacesAdminController(IAdvertSpacesAdminAppService advertSpacesAdminAppService)
        {
            _advertSpacesAdminAppService = advertSpacesAdminAppService;
        }

        /// <summary>
        /// 根据Id获取对象
        /// </summary>
        /// <param name="id">Id</param>
        [HttpGet]
        [Route("{id}")]
        public async Task<AdvertSpacesDto> GetAsync(Guid id)
        {
            return await _advertSpacesAdminAppService.GetAsync(id).ConfigureAwait(false);
        }

        /// <summary>
        /// 广告位列表
        /// </summary>
        [HttpGet]
        [Route("page")]
        public virtual async Task<PagedResultDto<AdvertSpacesPageDto>> GetPageAsync(AdvertSpacePageRequestDto input)
        {
            // The literal page segment outranks the {id} parameter in attribute routing, so GET
            // .../page reaches this action rather than GetAsync.
            return await _advertSpacesAdminAppService.GetPageAsync(input).ConfigureAwait(false);
        }

        /// <summary>
        /// 新增广告位
        /// </summary>
        [HttpPost]
        [Authorize("Site.Admin.AdvertSpaces.Create")]
        public virtual async Task<AdvertSpacesCreateResponseDto> InsertAsync(AdvertSpacesCreateDto input)
        {
            // With no Route attribute, this action answers POST on the bare controller route, and
            // the caller must satisfy both the class policy and the Create policy.
            return await _advertSpacesAdminAppService.InsertAsync(input).ConfigureAwait(false);
        }

        /// <summary>
        /// 修改广告位
        /// </summary>
        [HttpPut]
        [Authorize("Site.Admin.AdvertSpaces.Update")]
        [Route("{id}")]
        public virtual async Task<AdvertSpacesUpdateResponseDto> UpdateAsync(Guid id, AdvertSpacesUpdateDto input)
        {
            // The id is taken from the route segment and passed alongside input, so the URL fixes
            // which record is targeted.
            return await _advertSpacesAdminAppService.UpdateAsync(id,input).ConfigureAwait(false);
        }
        /// <summary>
        /// 查询广告列表
        /// </summary>
        [HttpGet]
        [Route("adverts")]
        public virtual async Task<PagedResultDto<AdvertsPageDto>> SelectAdvertAsync(AdvertPageAdminRequest input)
        {
            // Lists adverts rather than spaces, yet it needs only the class-level policy and no
            // write policy.
            return await _advertSpacesAdminAppService.SelectAdvertAsync(input).ConfigureAwait(false);
        }


        /// <summary>
        /// 删除广告位
        /// </summary>
        [HttpDelete]
        [Authorize("Site.Admin.AdvertSpaces.Delete")]
        [Route("{id}")]
        public virtual async Task<AdvertSpacesDeleteResponseDto> DeleteAsync(Guid id)
        {
            return await _advertSpacesAdminAppService.DeleteAsync(id).ConfigureAwait(false);
        }
    }
}
