/*
 * Admin API for file-server records: read, create, update, delete, list pages, report the server
 * currently in use and issue upload tokens. Each action awaits the admin app service and returns
 * its result. The class policy covers every action, and detail, create, update and delete each
 * stack a narrower policy.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.File.Admin;
using QuaviNia.XTime.Site.File.Admin.Dtos;
using System;
using Volo.Abp;
using Volo.Abp.Application.Dtos;

namespace QuaviNia.XTime.Site.File
{
    [RemoteService(IsEnabled = true, Name = "Site")]
    [Area("site")]
    [Authorize("Site.Admin.FileServers")]
    [Route("api/site/admin/file-servers")]
    public class FileServersAdminController : SiteController
    {
        protected readonly IFileServersAdminAppService _fileServersAdminAppService;

        public FileServersAdminController(IFileServersAdminAppService fileServersAdminAppService)
        {
            _fileServersAdminAppService = fileServersAdminAppService;
        }

        /// <summary>
        /// Reading one record needs the Detail policy too, while the page listing needs only the
        /// class policy.
        /// </summary>
        [HttpGet]
        [Route("{id}")]
        [Authorize("Site.Admin.FileServers.Detail")]
        public virtual async Task<FileServersDto> GetAsync(Guid id)
        {
            return await _fileServersAdminAppService.GetAsync(id).ConfigureAwait(false);
        }

        /// <summary>
        /// Needs only the class policy; the token comes from the service, not from this controller.
        /// </summary>
        [HttpGet]
        [Route("upload-token")]
        public virtual async Task<FileServersUploadTokenResponseDto> GetUploadTokenAsync(FileServersUploadTokenRequestDto input)
        {
            return await _fileServersAdminAppService.GetUploadTokenAsync(input).ConfigureAwait(false);
        }

        /// <summary>
        /// Shares the response type of GetUploadTokenAsync; the two differ in request DTO and
        /// route.
        /// </summary>
        [HttpGet]
        [Route("upload-specify-path-token")]
        public virtual async Task<FileServersUploadTokenResponseDto> GetUploadSpecifyPathTokenAsync(FileServersUploadSpecifyPathTokenRequestDto input)
        {
            return await _fileServersAdminAppService.GetUploadSpecifyPathTokenAsync(input).ConfigureAwait(false);
        }

        /// <summary>
        /// Requires both the class policy and Site.Admin.FileServers.Create.
        /// </summary>
        [HttpPost]
        [Authorize("Site.Admin.FileServers.Create")]
        public virtual async Task<FileServersCreateResponseDto> InsertAsync(FileServersCreateDto input)
        {
            return await _fileServersAdminAppService.InsertAsync(input).ConfigureAwait(false);
        }

        /// <summary>
        /// Requires the Update policy too; the route id and body DTO go to the service separately.
        /// </summary>
        [HttpPut]
        [Authorize("Site.Admin.FileServers.Update")]
        [Route("{id}")]
        public virtual async Task<FileServersUpdateResponseDto> UpdateAsync(Guid id, FileServersUpdateDto input)
        {
            return await _fileServersAdminAppService.UpdateAsync(id, input).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns a bare Task, so a successful delete yields no body.
        /// </summary>
        [HttpDelete]
        [Authorize("Site.Admin.FileServers.Delete")]
        [Route("{id}")]
        public virtual async Task DeleteAsync(Guid id)
        {
            await _fileServersAdminAppService.DeleteAsync(id).ConfigureAwait(false);
        }

        /// <summary>
        /// The literal "page" takes priority over "{id}", so this is not read as a GetAsync call.
        /// </summary>
        [HttpGet]
        [Route("page")]
        public virtual async Task<PagedResultDto<FileServersPageDto>> GetPageAsync(FileServersPageRequestDto input)
        {
            return await _fileServersAdminAppService.GetPageAsync(input).ConfigureAwait(false);
        }

        /// <summary>
        /// Takes no input; the service decides which server counts as current and what to return
        /// when none does.
        /// </summary>
        [HttpGet]
        [Route("current-using")]
        public virtual async Task<FileServersDto> GetCurrentUsingAsync()
        {
            return await _fileServersAdminAppService.GetCurrentUsingAsync().ConfigureAwait(false);
        }
    }
}
