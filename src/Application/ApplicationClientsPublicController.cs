/*
 * Returns a single application client by id, with no Authorize attribute on the controller. It
 * delegates entirely to the public client service and keeps no state besides that service
 * reference.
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
    /// 应用客户端
    /// </summary>
    [RemoteService(IsEnabled = true,Name = "Site")]
    [Area("site")]
    [Route("api/site/public/application-clients")]
    public class ApplicationClientsPublicController: SiteController
    {
        protected readonly IApplicationClientsPublicAppService _applicationClientsPublicAppService;

        public ApplicationClientsPublicController(IApplicationClientsPublicAppService applicationClientsPublicAppService)
        {
            _applicationClientsPublicAppService = applicationClientsPublicAppService;
        }
        /// <summary>
        /// The Guid id is taken from the path and handed to the service unchanged, and the service
        /// decides what happens for an unknown id.
        /// </summary>
        [HttpGet]
        [Route("{id}")]
        public virtual async Task<ApplicationClientsDto> GetAsync(Guid id)
        {
            return await _applicationClientsPublicAppService.GetAsync(id).ConfigureAwait(false);
        }
      
    }
}
