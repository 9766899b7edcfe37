/*
 * Read-only public listing of logistics companies that forwards a page request to the public app
 * service.
 */
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using Volo.Abp;
using QuaviNia.XTime.Site.Common.Public.Dtos;
using QuaviNia.XTime.Site.Common.Public;
using Volo.Abp.Application.Dtos;

namespace QuaviNia.XTime.Site.Common
{
    /// <summary>
    /// Has no [Authorize], unlike the admin controller on api/site/admin/logistics-companies, and
    /// uses DTOs from the Public namespaces, not the admin ones.
    /// </summary>
    [RemoteService(IsEnabled = true, Name = "Site")]
    [Area("site")]
    [Route("api/site/public/logistics-companies")]
    public class LogisticsCompaniesPublicController : SiteController
    {
        protected readonly ILogisticsCompaniesPublicAppService _logisticsCompaniesPublicAppService;

        public LogisticsCompaniesPublicController(ILogisticsCompaniesPublicAppService logisticsCompaniesPublicAppService)
        {
            _logisticsCompaniesPublicAppService = logisticsCompaniesPublicAppService;
        }

        [HttpGet]
        [Route("page")]
        public virtual async Task<PagedResultDto<LogisticsCompaniesPageDto>> GetPageAsync(LogisticsCompaniesPageRequestDto input)
        {
            // Returns the service's paged result as is; no extra filtering happens here.
            return await _logisticsCompaniesPublicAppService.GetPageAsync(input).ConfigureAwait(false);
        }
    }
}
