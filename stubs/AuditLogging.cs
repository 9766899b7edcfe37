// Stand-ins for the ABP packages Volo.Abp.AuditLogging and Volo.Abp.Auditing (not served by NuGet
// here): the audit log entity, its repository over the program's DbContext, and the MVC filter that
// records one audit log per API call.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Volo.Abp.AuditLogging;
using Volo.Abp.AuditLogging.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Users;

namespace Volo.Abp.AuditLogging
{
    public class AuditLog
    {
        public Guid Id { get; set; }

        public string ApplicationName { get; set; }

        public Guid? UserId { get; set; }

        public string UserName { get; set; }

        public DateTime ExecutionTime { get; set; }

        public int ExecutionDuration { get; set; }

        public string ClientIpAddress { get; set; }

        public string BrowserInfo { get; set; }

        public string HttpMethod { get; set; }

        public string Url { get; set; }

        public string Exceptions { get; set; }

        public string CorrelationId { get; set; }

        public int? HttpStatusCode { get; set; }
    }

    public interface IAuditLogRepository
    {
        Task InsertAsync(AuditLog auditLog);

        Task<List<AuditLog>> GetListAsync(string sorting = null, int maxResultCount = 50, int skipCount = 0,
            DateTime? startTime = null, DateTime? endTime = null, string httpMethod = null, string url = null,
            Guid? userId = null, string userName = null, string applicationName = null, string correlationId = null,
            int? maxExecutionDuration = null, int? minExecutionDuration = null, bool? hasException = null,
            HttpStatusCode? httpStatusCode = null, bool includeDetails = false);

        Task<long> GetCountAsync(DateTime? startTime = null, DateTime? endTime = null, string httpMethod = null,
            string url = null, Guid? userId = null, string userName = null, string applicationName = null,
            string correlationId = null, int? maxExecutionDuration = null, int? minExecutionDuration = null,
            bool? hasException = null, HttpStatusCode? httpStatusCode = null);
    }

    public class EfCoreAuditLogRepository : IAuditLogRepository, ITransientDependency
    {
        private readonly IAuditLoggingDbContext _dbContext;

        public EfCoreAuditLogRepository(IAuditLoggingDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        public async Task InsertAsync(AuditLog auditLog)
        {
            _dbContext.AuditLogs.Add(auditLog);
            // This stub saves at once on every insert. ABP's InsertAsync saves only with autoSave
            // set, or when its unit of work completes.
            await _dbContext.SaveChangesAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// This stub ignores includeDetails. In ABP, includeDetails also loads the log's actions
        /// and entity changes.
        /// </summary>
        public async Task<List<AuditLog>> GetListAsync(string sorting = null, int maxResultCount = 50, int skipCount = 0,
            DateTime? startTime = null, DateTime? endTime = null, string httpMethod = null, string url = null,
            Guid? userId = null, string userName = null, string applicationName = null, string correlationId = null,
            int? maxExecutionDuration = null, int? minExecutionDuration = null, bool? hasException = null,
            HttpStatusCode? httpStatusCode = null, bool includeDetails = false)
        {
            var query = Filter(startTime, endTime, httpMethod, url, userId, userName, applicationName, correlationId,
                maxExecutionDuration, minExecutionDuration, hasException, httpStatusCode);
            query = string.IsNullOrWhiteSpace(sorting)
                ? query.OrderByDescending(x => x.ExecutionTime)
                : query.OrderBy(sorting);
            return await query.Skip(skipCount).Take(maxResultCount).ToListAsync().ConfigureAwait(false);
        }

        public async Task<long> GetCountAsync(DateTime? startTime = null, DateTime? endTime = null, string httpMethod = null,
            string url = null, Guid? userId = null, string userName = null, string applicationName = null,
            string correlationId = null, int? maxExecutionDuration = null, int? minExecutionDuration = null,
            bool? hasException = null, HttpStatusCode? httpStatusCode = null)
        {
            return await Filter(startTime, endTime, httpMethod, url, userId, userName, applicationName, correlationId,
                maxExecutionDuration, minExecutionDuration, hasException, httpStatusCode).LongCountAsync().ConfigureAwait(false);
        }

        private IQueryable<AuditLog> Filter(DateTime? startTime, DateTime? endTime, string httpMethod, string url,
            Guid? userId, string userName, string applicationName, string correlationId, int? maxExecutionDuration,
            int? minExecutionDuration, bool? hasException, HttpStatusCode? httpStatusCode)
        {
            var statusCode = (int?)httpStatusCode;
            return _dbContext.AuditLogs.AsNoTracking()
                .WhereIf(startTime.HasValue, x => x.ExecutionTime >= startTime)
                .WhereIf(endTime.HasValue, x => x.ExecutionTime <= endTime)
                .WhereIf(hasException == true, x => x.Exceptions != null && x.Exceptions != "")
                .WhereIf(hasException == false, x => x.Exceptions == null || x.Exceptions == "")
                .WhereIf(!string.IsNullOrEmpty(httpMethod), x => x.HttpMethod == httpMethod)
                .WhereIf(!string.IsNullOrEmpty(url), x => x.Url.Contains(url))
                .WhereIf(userId.HasValue, x => x.UserId == userId)
                .WhereIf(!string.IsNullOrEmpty(userName), x => x.UserName == userName)
                .WhereIf(!string.IsNullOrEmpty(applicationName), x => x.ApplicationName == applicationName)
                .WhereIf(!string.IsNullOrEmpty(correlationId), x => x.CorrelationId == correlationId)
                .WhereIf(maxExecutionDuration.HasValue, x => x.ExecutionDuration <= maxExecutionDuration)
                .WhereIf(minExecutionDuration.HasValue, x => x.ExecutionDuration >= minExecutionDuration)
                .WhereIf(statusCode.HasValue, x => x.HttpStatusCode == statusCode);
        }
    }
}

namespace Volo.Abp.AuditLogging.EntityFrameworkCore
{
    public interface IAuditLoggingDbContext
    {
        DbSet<AuditLog> AuditLogs { get; }

        Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
    }
}

namespace Volo.Abp.Auditing
{
    /// <summary>
    /// Records one AuditLog for each API call: who, what, how long, the status code and any exception.
    /// </summary>
    public class AbpAuditResourceFilter : IAsyncResourceFilter
    {
        public const string ExceptionItemKey = "AbpAuditException";

        /// <summary>
        /// This stub records every request, GET included. ABP by default skips GET requests unless
        /// IsEnabledForGetRequests is set.
        /// </summary>
        public async Task OnResourceExecutionAsync(ResourceExecutingContext context, ResourceExecutionDelegate next)
        {
            var httpContext = context.HttpContext;
            var executionTime = DateTime.Now;
            var stopwatch = Stopwatch.StartNew();
            var executed = await next().ConfigureAwait(false);
            var currentUser = httpContext.RequestServices.GetRequiredService<ICurrentUser>();
            var exception = executed.Exception ?? httpContext.Items[ExceptionItemKey] as Exception;
            await httpContext.RequestServices.GetRequiredService<IAuditLogRepository>().InsertAsync(new AuditLog
            {
                Id = Guid.NewGuid(),
                ApplicationName = httpContext.RequestServices.GetRequiredService<IHostEnvironment>().ApplicationName,
                UserId = currentUser.Id,
                UserName = currentUser.UserName,
                ExecutionTime = executionTime,
                ExecutionDuration = (int)stopwatch.ElapsedMilliseconds,
                ClientIpAddress = httpContext.Connection.RemoteIpAddress?.ToString(),
                BrowserInfo = httpContext.Request.Headers.UserAgent.ToString(),
                HttpMethod = httpContext.Request.Method,
                Url = httpContext.Request.Path + httpContext.Request.QueryString,
                Exceptions = exception?.ToString(),
                CorrelationId = httpContext.TraceIdentifier,
                HttpStatusCode = executed.Exception != null && !executed.ExceptionHandled ? 500 : httpContext.Response.StatusCode
            }).ConfigureAwait(false);
        }
    }
}
