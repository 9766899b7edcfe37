/*
 * Storage rows for applications and their clients, client versions and agreements, navigations and
 * payments. Clients point at their application by ApplicationId, and versions and agreements point
 * at their client by ApplicationClientId. Navigations form a tree through ParentId; none of these
 * links is a navigation property.
 */
using System;

namespace QuaviNia.XTime.Site.Application;

public class Applications
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public string Code { get; set; }
}

public class ApplicationClients
{
    public Guid Id { get; set; }

    public Guid ApplicationId { get; set; }

    public string Name { get; set; }

    public string Code { get; set; }
}

public class ApplicationClientVersions
{
    public Guid Id { get; set; }

    public Guid ApplicationClientId { get; set; }

    public string Version { get; set; }

    /// <summary>
    /// The number by which versions are ranked, highest first; Version is only text.
    /// </summary>
    public int VersionCode { get; set; }

    public string DownloadUrl { get; set; }

    public string Description { get; set; }
}

public class ApplicationClientAgreements
{
    public Guid Id { get; set; }

    public Guid ApplicationClientId { get; set; }

    public string Code { get; set; }

    public string Title { get; set; }

    public string Content { get; set; }
}

/// <summary>A site's navigation when SiteId is set, the host's own when it is null.</summary>
public class Navigations
{
    public Guid Id { get; set; }

    public Guid? SiteId { get; set; }

    /// <summary>
    /// Null marks a top-level navigation.
    /// </summary>
    public Guid? ParentId { get; set; }

    public string Name { get; set; }

    public string Url { get; set; }

    public int Sort { get; set; }
}

public class Payments
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public string Code { get; set; }

    public int Sort { get; set; }
}
