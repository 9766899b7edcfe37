/*
 * Exposes the admin HTTP endpoints for adverts under api/site/admin/adverts and passes each
 * request straight to the injected advert admin application service, returning its result
 * unchanged. Every action first needs the class-level Site.Admin.Adverts policy. Create, update
 * and delete each add their own narrower policy, and ASP.NET Core requires every applicable policy
 * to pass. No state is kept between calls beyond the service reference set in the constructor.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authorization;
using QuaviNia.XTime.Site.Advert.Admin.Dtos;

namespace QuaviNia.XTime.Site.Advert
{
    /// <summary>
    /// 广告
    /// </summary>
    [RemoteService(IsEnabled = true,Name = "Site")]
    [Area("site")]
    [Authorize("Site.Admin.Adverts")]
    [Route("api/site/admin/adverts")]
    public class AdvertsAdminController: SiteController
    {
        /// <summary>
        /// Injected once per controller instance and used by every action; the controller adds no
        /// logic of its own around these calls.
        /// </summary>
        protected readonly IAdvertsAdminAppService _advertsAdminAppService;

        public AdvertsAdminController(IAdvertsAdminAppService advertsAdminAppService)
        {
            _advertsAdminAppService = advertsAdminAppService;
        }
        [HttpGet]
        [Route("{id}")]
        public virtual async Task<AdvertsDto> GetAsync(Guid id)
        {
            return await _advertsAdminAppService.GetAsync(id).ConfigureAwait(false);
        }

        /// <summary>
        /// 创建
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        [HttpPost]
        [Authorize("Site.Admin.Adverts.Create")]
        public virtual async Task<AdvertsCreateResponseDto> InsertAsync(AdvertsCreateDto input)
        {
            return await _advertsAdminAppService.InsertAsync(input).ConfigureAwait(false);
        }
        
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="id"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [HttpPut]
        [Authorize("Site.Admin.Adverts.Update")]
        [Route("{id}")]
        public virtual async Task<AdvertsUpdateResponseDto> UpdateAsync(Guid id, AdvertsUpdateDto input)
        {
            return await _advertsAdminAppService.UpdateAsync(id,input).ConfigureAwait(false);
        }
        
        /// <summary>
        /// Needs both Site.Admin.Adverts and Site.Admin.Adverts.Delete. The action returns no body,
        /// so the caller learns of success only from the status code.
        /// </summary>
        [HttpDelete]
        [Authorize("Site.Admin.Adverts.Delete")]
        [Route("{id}")]
        public virtual async Task DeleteAsync(Guid id)
        {
            await _advertsAdminAppService.DeleteAsync(id).ConfigureAwait(false);
        }
    }
}
