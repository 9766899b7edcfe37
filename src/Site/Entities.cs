/*
 * Plain entity classes stored through SiteDbContext. Each is keyed by a Guid Id and carries the
 * Sort property that ReadOnlyAppService orders pages by, unless a request names another field.
 */
using System;

namespace QuaviNia.XTime.Site.Site;

public class Brands
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public string Logo { get; set; }

    public int Sort { get; set; }
}

public class Categories
{
    public Guid Id { get; set; }

    public Guid? ParentId { get; set; }

    public string Name { get; set; }

    public int Sort { get; set; }
}

public class Channels
{
    public Guid Id { get; set; }

    public Guid? SiteId { get; set; }

    public string Name { get; set; }

    public string Code { get; set; }

    public int Sort { get; set; }
}

public class Sites
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public string Domain { get; set; }

    public int Sort { get; set; }
}
