/*
 * Serves admins a filtered, paged audit-log list straight from the ABP audit log repository, with
 * no app service in between. It runs one query for the page and a second with the same filters for
 * the total. It then maps the rows with the object mapper into a PagedResultDto. The route sits
 * under api/system rather than api/site.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.AuditLogging;
using QuaviNia.XTime.System.Admin.Dtos;

namespace QuaviNia.XTime.Site.System
{
    [RemoteService(Name = "Site")]
    [Area("site")]
    [Authorize("AuditLog.Admin.AuditLog")]
    [Route("api/system/admin/audit-logs")]
    public class AuditLogsAdminController : SiteController
    {
        private readonly IAuditLogRepository _auditLogRepository;

        public AuditLogsAdminController(IAuditLogRepository auditLogRepository)
        {
            _auditLogRepository = auditLogRepository;
        }

        [HttpGet]
        [Route("page")]
        public async Task<PagedResultDto<AuditLogPageResponse>> GetListAsync(AuditLogPageRequest input)
        {
            // Sorting and paging apply only to this list query, with the skip from GetSkipCount
            // and the limit from PageSize. StartTime is cut to midnight so its whole day counts,
            // e.g. a start of 14:30 becomes 00:00 that day, while EndTime keeps its time part.
            // With includeDetails false, each log's actions and entity changes stay unloaded,
            // which keeps the page query small.
            var logResponse = await _auditLogRepository.GetListAsync(
                sorting: input.Sorting,
                maxResultCount: input.PageSize,
                skipCount: input.GetSkipCount(),
                startTime: input.StartTime?.Date,
                endTime: input.EndTime,
                httpMethod: input.HttpMethod,
                url: input.Url,
                userId: input.UserId,
                userName: input.UserName,
                applicationName: input.ApplicationName,
                correlationId: input.CorrelationId,
                maxExecutionDuration: input.MaxExecutionDuration,
                minExecutionDuration: input.MinExecutionDuration,
                hasException: input.HasException,
                httpStatusCode: input.HttpStatusCode,
                includeDetails: false
            );

            // The filters here must match the list call, including the same StartTime truncation,
            // or the total and the pages disagree.
            var totalCount = await _auditLogRepository.GetCountAsync(
                startTime: input.StartTime?.Date,
                endTime: input.EndTime,
                httpMethod: input.HttpMethod,
                url: input.Url,
                userId: input.UserId,
                userName: input.UserName,
                applicationName: input.ApplicationName,
                correlationId: input.CorrelationId,
                maxExecutionDuration: input.MaxExecutionDuration,
                minExecutionDuration: input.MinExecutionDuration,
                hasException: input.HasException,
                httpStatusCode: input.HttpStatusCode
            );

            return new PagedResultDto<AuditLogPageResponse>(
                totalCount: totalCount,
                items: ObjectMapper.Map<List<AuditLog>, List<AuditLogPageResponse>>(logResponse)
                );
        }
    }
}
