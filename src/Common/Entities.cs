/*
 * EF Core entity classes for the Common area, each a DbSet on SiteDbContext keyed by a Guid Id.
 * Tags and Regions carry nullable links, ChannelId and ParentId. MysteryCodes keeps its config as
 * JSON text.
 */
using System;

namespace QuaviNia.XTime.Site.Common;

public class Tags
{
    public Guid Id { get; set; }

    public Guid? ChannelId { get; set; }

    public string Name { get; set; }

    public int Sort { get; set; }
}

public class LogisticsCompanies
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public string Code { get; set; }

    public int Sort { get; set; }
}

public class Regions
{
    public Guid Id { get; set; }

    public Guid? ParentId { get; set; }

    public string Name { get; set; }

    public string Code { get; set; }

    public int Sort { get; set; }
}

public class ThirdPartyAppConfigs
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    /// <summary>The kind of app, such as WeChatMiniProgram.</summary>
    public string AppType { get; set; }

    public string AppId { get; set; }

    public string AppSecret { get; set; }
}

public class MysteryCodes
{
    public Guid Id { get; set; }

    public string Code { get; set; }

    /// <summary>
    /// Null for codes made by InsertNormalAsync. It holds the caller's id for a code made by
    /// GetCurrentUserCodeAsync.
    /// </summary>
    public Guid? UserId { get; set; }

    /// <summary>JSON list of key and value pairs.</summary>
    public string Config { get; set; }

    /// <summary>
    /// Filled from the local clock when the object is constructed, not by the database.
    /// </summary>
    public DateTime CreationTime { get; set; } = DateTime.Now;
}
