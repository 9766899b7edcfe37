/*
 * Admin endpoints, behind the Site.Admin.Setting policy, that list settings and apply an update,
 * each forwarded to the settings admin app service.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp;
using QuaviNia.XTime.System.Admin.Dtos;

namespace QuaviNia.XTime.Site.System
{
    [RemoteService(Name = "Site")]
    [Area("site")]
    [Authorize("Site.Admin.Setting")]
    [Route("api/system/admin/setting")]
    public class SettingsAdminController : SiteController
    {
        private readonly ISettingsAdminAppService _settingsAdminAppService;

        public SettingsAdminController(
            ISettingsAdminAppService settingsAdminAppService)
        {
            _settingsAdminAppService = settingsAdminAppService;
        }

        /// <summary>
        /// Handles GET list: the action is named GetAsync but calls the service's GetListAsync.
        /// </summary>
        [HttpGet]
        [Route("list")]
        public async Task<List<SettingOutput>> GetAsync()
        {
            return await _settingsAdminAppService.GetListAsync().ConfigureAwait(false);
        }


        /// <summary>
        /// With no route template this POST maps to the base route api/system/admin/setting, and it
        /// returns an empty response on success.
        /// </summary>
        [HttpPost]
        public async Task UpdateAsync(UpdateSettingRequest input)
        {
            await _settingsAdminAppService.UpdateAsync(input).ConfigureAwait(false);
        }
    }
}
