/*
 * Exposes two authenticated GET endpoints under api/site/app/wechat-mini-program. Each forwards
 * its bound input DTO to the mini program app service and returns that service's ResponseData
 * result as it comes.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.Identity;
using Volo.Abp.Users;
using QuaviNia.XTime;

using QuaviNia.XTime.Site.WeChat.MiniProgram.App.Dtos;

namespace QuaviNia.XTime.Site.WeChat
{
    [RemoteService(Name = "Site")]
    [Area("site")]
    [Route("api/site/app/wechat-mini-program")]
    [Authorize]
    public class WeChatMiniProgramController : SiteController
    {
        private readonly IWeChatMiniProgramAppService _weChatMiniProgramAppService;

        public WeChatMiniProgramController(IWeChatMiniProgramAppService weChatMiniProgramAppService)
        {
            _weChatMiniProgramAppService = weChatMiniProgramAppService;
        }
        /// <summary>
        /// 获取用户手机号
        /// </summary>
        [HttpGet]
        [Route("user-phone")]
        public async Task<ResponseData<CgibinGetPhoneNumberResponse>> GetUserPhoneAsync(UserPhoneRequestDto input)
        {
            // The service's response, including any non-success status, is returned as it is; this
            // action adds no checks of its own.
            return await _weChatMiniProgramAppService.GetUserPhoneAsync(input).ConfigureAwait(false);
        }

        /// <summary>
        /// 获取小程序码不限制
        /// </summary>
        [HttpGet]
        [Route("unlimit-qrcode")]
        public async Task<ResponseData<byte[]>> GetMiniProgramQRCodeUnlimitAsync(MiniProgramQRCodeUnlimitRequest input)
        {
            // The QR code image comes back as a byte array inside ResponseData, so in JSON output
            // it reaches the client as a base64 string.
            return await _weChatMiniProgramAppService.GetMiniProgramQRCodeUnlimitAsync(input).ConfigureAwait(false);
        }
    }
}
