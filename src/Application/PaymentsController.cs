/*
 * Lists payment methods page by page under api/site/app/payments. The class-level Authorize
 * attribute names no policy, so any authenticated caller is allowed and no per-permission check
 * applies. The paged request is model-bound and forwarded to the injected payments service, whose
 * PagedResultDto is returned unchanged.
 */
using System;
using Volo.Abp.Application.Dtos;
using Volo.Abp.AspNetCore.Mvc;
using QuaviNia.XTime.Site.Application.App.Dtos;
using Microsoft.AspNetCore.Authorization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;

namespace QuaviNia.XTime.Site.Application
{
  /// <summary>
  /// 支付方式
  /// </summary>
  [RemoteService(IsEnabled = true,Name = "Site")]
  [Area("site")]
  [Authorize]
  [Route("api/site/app/payments")]
  public class PaymentsController: SiteController
  {
      /// <summary>
      /// The injected dependency that performs the actual query.
      /// </summary>
      protected readonly IPaymentsAppService _paymentsAppService;

      public PaymentsController(IPaymentsAppService paymentsAppService)
      {
          _paymentsAppService = paymentsAppService;
      }

      /// <summary>
      /// 获取支付方式分页列表
      /// </summary>
      /// <param name="input"></param>
      /// <returns></returns>
      [HttpGet]
      [Route("page")]
      public virtual async Task<PagedResultDto<PaymentsPageDto>> GetPageAsync(PaymentsPageRequestDto input)
      {
          return await _paymentsAppService.GetPageAsync(input).ConfigureAwait(false);
      }
  }
}
