/*
 * Serves client agreement documents, such as the privacy policy, user agreement and registration
 * agreement, either by id or by a request object, and returns the public agreement service's
 * result as is. No Authorize attribute appears on this controller or its actions.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc;
using QuaviNia.XTime.Site.Application.Public.Dtos;

namespace QuaviNia.XTime.Site.Application
{
    /// <summary>
    /// 客户端协议(隐私政策/用户协议/注册协议)
    /// </summary>
    [RemoteService(IsEnabled = true,Name = "Site")]
    [Area("site")]
    [Route("api/site/public/application-client-agreements")]
    public class ApplicationClientAgreementsPublicController: SiteController
    {
        protected readonly IApplicationClientAgreementsPublicAppService _applicationClientAgreementsPublicAppService;

        public ApplicationClientAgreementsPublicController(IApplicationClientAgreementsPublicAppService applicationClientAgreementsPublicAppService)
        {
            _applicationClientAgreementsPublicAppService = applicationClientAgreementsPublicAppService;
        }
        [HttpGet]
        [Route("{id}")]
        public virtual async Task<ApplicationClientAgreementsDto> GetAsync(Guid id)
        {
            return await _applicationClientAgreementsPublicAppService.GetAsync(id).ConfigureAwait(false);
        }
      
        /// <summary>
        /// ASP.NET Core routing ranks the literal segment code above the {id} parameter template,
        /// so GET .../code reaches this overload instead of being read as an id. The request object
        /// is filled by model binding, not from the path.
        /// </summary>
        [HttpGet]
        [Route("code")]
        public virtual async Task<ApplicationClientAgreementsDto> GetAsync(ApplicationClientAgreementsGetRequestDto input)
        {
            return await _applicationClientAgreementsPublicAppService.GetAsync(input).ConfigureAwait(false);
        }
        
    }
}
