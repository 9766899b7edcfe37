/*
 * Carries the audit log page: AuditLogPageRequest holds the paging plus optional filters, and
 * AuditLogPageResponse is one stored audit log row.
 */
using System;
using System.Net;

namespace QuaviNia.XTime.System.Admin.Dtos;

/// <summary>The filters of the audit log page; each one given narrows it.</summary>
public class AuditLogPageRequest : PageRequestDto
{
    public DateTime? StartTime { get; set; }

    public DateTime? EndTime { get; set; }

    public string HttpMethod { get; set; }

    public string Url { get; set; }

    public Guid? UserId { get; set; }

    public string UserName { get; set; }

    public string ApplicationName { get; set; }

    public string CorrelationId { get; set; }

    public int? MaxExecutionDuration { get; set; }

    public int? MinExecutionDuration { get; set; }

    public bool? HasException { get; set; }

    /// <summary>
    /// The property has the same name as the System.Net enum that is its type. The response below
    /// carries the same code as a plain int.
    /// </summary>
    public HttpStatusCode? HttpStatusCode { get; set; }
}

public class AuditLogPageResponse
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

    /// <summary>
    /// This is null when the row stores no status code.
    /// </summary>
    public int? HttpStatusCode { get; set; }
}
