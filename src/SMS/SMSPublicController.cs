/*
 * Exposes one POST action that passes an SMS verification-code request to the public SMS app
 * service and returns no body. No authorization attribute is applied here or on SiteController.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp;
using QuaviNia.XTime.Site.SMS.Public.Dtos;

namespace QuaviNia.XTime.Site.SMS
{
    [RemoteService(Name = "Site")]
    [Area("site")]
    [Route("api/site/public/sms")]
    public class SMSPublicController : SiteController
    {
        private readonly ISMSPublicAppService _smsPublicAppService;

        public SMSPublicController(ISMSPublicAppService smsPublicAppService)
        {
            _smsPublicAppService = smsPublicAppService;
        }

        [Route("verification-code")]
        [HttpPost]
        public virtual async Task GetVerificationCode(SMSVerificationCodeRequestDto input)
        {
            // Awaited so that errors from the service surface on this request.
            await _smsPublicAppService.GetVerificationCode(input).ConfigureAwait(false);
        }
    }
}
