/*
 * Issues file upload tokens to any signed-in app user by forwarding the request to the app-level
 * file-server service.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp;
using QuaviNia.XTime.Site.File.App.Dtos;
using QuaviNia.XTime.Site.File.App;

namespace QuaviNia.XTime.Site.File
{
    [RemoteService(IsEnabled = true, Name = "Site")]
    [Area("site")]
    [Authorize]
    [Route("api/site/app/file-servers")]
    public class FileServersController : SiteController
    {
        protected readonly IFileServersAppService _fileServersAppService;

        public FileServersController(IFileServersAppService fileServersAppService)
        {
            _fileServersAppService = fileServersAppService;
        }

        [HttpGet]
        [Route("upload-token")]
        public virtual async Task<FileServersUploadTokenResponseDto> GetUploadTokenAsync(FileServersUploadTokenRequestDto input)
        {
            return await _fileServersAppService.GetUploadTokenAsync(input).ConfigureAwait(false);
        }
    }
}
