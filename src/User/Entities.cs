/*
 * Rows kept per user: addresses, capital log lines, points accounts, points log lines and
 * invitations. Each row is tied to its user by UserId.
 */
using System;

namespace QuaviNia.XTime.Site.User;

public class UserAddresses
{
    public Guid Id { get; set; }

    public Guid UserId { get; set; }

    public string Name { get; set; }

    public string Phone { get; set; }

    public string Region { get; set; }

    public string Address { get; set; }

    /// <summary>
    /// The address page sorts default addresses first.
    /// </summary>
    public bool IsDefault { get; set; }
}

public class UserCapitalLogs
{
    public Guid Id { get; set; }

    public Guid UserId { get; set; }

    public decimal Amount { get; set; }

    public string Remark { get; set; }

    /// <summary>
    /// DateTime.Now is local server time, taken when the object is built, not when the row is
    /// saved.
    /// </summary>
    public DateTime CreationTime { get; set; } = DateTime.Now;
}

public class UserPointsAccounts
{
    public Guid Id { get; set; }

    public Guid UserId { get; set; }

    /// <summary>
    /// Points is a long, so an account that has no row reads as 0.
    /// </summary>
    public long Points { get; set; }
}

public class UserPointsLogs
{
    public Guid Id { get; set; }

    public Guid UserId { get; set; }

    public long Points { get; set; }

    public string Remark { get; set; }

    public DateTime CreationTime { get; set; } = DateTime.Now;
}

/// <summary>UserId invited RelatedUserId.</summary>
public class UserRelationships
{
    public Guid Id { get; set; }

    public Guid UserId { get; set; }

    public Guid RelatedUserId { get; set; }

    public DateTime CreationTime { get; set; } = DateTime.Now;
}
