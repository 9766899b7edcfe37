/*
 * Public endpoint with no Authorize attribute that returns one application client version, chosen
 * by the values in a request object, and hands the lookup to the public version service.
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
    /// 应用客户端版本
    /// </summary>
    [RemoteService(IsEnabled = true,Name = "Site")]
    [Area("site")]
    [Route("api/site/public/application-client-versions")]
    public class ApplicationClientVersionsPublicController: SiteController
    {
        private IApplicationClientVersionsPublicAppService _applicationClientVersionsPublicAppService;

        public ApplicationClientVersionsPublicController(IApplicationClientVersionsPublicAppService applicationClientVersionsPublicAppService)
        {
            this._applicationClientVersionsPublicAppService = applicationClientVersionsPublicAppService;
        }
        
        /// <summary>
        /// The route segment is captured under the name ApplicationClientId, so model binding can
        /// fill the request object's member of that name from the path.
        /// </summary>
        [HttpGet]
        [Route("{ApplicationClientId}")]
        public async Task<ApplicationClientVersionsDto> Select(
            ApplicationClientVersionsSelectRequestDto input)
        {
            return await _applicationClientVersionsPublicAppService.Select(input).ConfigureAwait(false);
        }
    }
}
