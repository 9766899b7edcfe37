/*
 * The EF Core context for the site, with one DbSet per table, including ABP identity and audit-log
 * entities; every service above queries through it. Implementing IAuditLoggingDbContext exposes
 * AuditLogs in the shape ABP's audit-logging module expects. It adds a role-name lookup, and
 * OnModelCreating sets the keys that the identity join tables need and a unique index on mystery
 * codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using QuaviNia.XTime.Site.Advert;
using QuaviNia.XTime.Site.Application;
using QuaviNia.XTime.Site.Common;
using QuaviNia.XTime.Site.File;
using QuaviNia.XTime.Site.Site;
using QuaviNia.XTime.Site.System;
using QuaviNia.XTime.Site.User;
using Volo.Abp.AuditLogging;
using Volo.Abp.AuditLogging.EntityFrameworkCore;
using Volo.Abp.Identity;

namespace QuaviNia.XTime.Site.EntityFrameworkCore;

public class SiteDbContext : DbContext, IAuditLoggingDbContext
{
    public DbSet<IdentityUser> Users { get; set; }
    public DbSet<IdentityRole> Roles { get; set; }
    public DbSet<IdentityUserRole> UserRoles { get; set; }
    public DbSet<IdentityUserLogin> UserLogins { get; set; }
    public DbSet<AuditLog> AuditLogs { get; set; }
    public DbSet<Settings> Settings { get; set; }
    public DbSet<Brands> Brands { get; set; }
    public DbSet<Categories> Categories { get; set; }
    public DbSet<Channels> Channels { get; set; }
    public DbSet<Sites> Sites { get; set; }
    public DbSet<Tags> Tags { get; set; }
    public DbSet<LogisticsCompanies> LogisticsCompanies { get; set; }
    public DbSet<Regions> Regions { get; set; }
    public DbSet<ThirdPartyAppConfigs> ThirdPartyAppConfigs { get; set; }
    public DbSet<MysteryCodes> MysteryCodes { get; set; }
    public DbSet<AdvertSpaces> AdvertSpaces { get; set; }
    public DbSet<Adverts> Adverts { get; set; }
    public DbSet<Applications> Applications { get; set; }
    public DbSet<ApplicationClients> ApplicationClients { get; set; }
    public DbSet<ApplicationClientVersions> ApplicationClientVersions { get; set; }
    public DbSet<ApplicationClientAgreements> ApplicationClientAgreements { get; set; }
    public DbSet<Navigations> Navigations { get; set; }
    public DbSet<Payments> Payments { get; set; }
    public DbSet<FileServers> FileServers { get; set; }
    public DbSet<UserAddresses> UserAddresses { get; set; }
    public DbSet<UserCapitalLogs> UserCapitalLogs { get; set; }
    public DbSet<UserPointsAccounts> UserPointsAccounts { get; set; }
    public DbSet<UserPointsLogs> UserPointsLogs { get; set; }
    public DbSet<UserRelationships> UserRelationships { get; set; }

    public SiteDbContext(DbContextOptions<SiteDbContext> options)
        : base(options)
    {
    }

    /// <summary>The names of the user's roles.</summary>
    public Task<List<string>> GetRoleNamesAsync(Guid userId)
    {
        // Joins the user's UserRoles rows to Roles on RoleId and keeps each role's Name. A user
        // with no roles gets an empty list, and the whole lookup runs as one query when awaited.
        return UserRoles.Where(x => x.UserId == userId).Join(Roles, x => x.RoleId, x => x.Id, (_, role) => role.Name).ToListAsync();
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        base.OnModelCreating(modelBuilder);
        // These link entities have no single Id property, so their composite keys are declared
        // here. Without them EF Core cannot build the model.
        modelBuilder.Entity<IdentityUserRole>().HasKey(x => new { x.UserId, x.RoleId });
        modelBuilder.Entity<IdentityUserLogin>().HasKey(x => new { x.LoginProvider, x.ProviderKey });
        // Keeps codes distinct at the database level, so a duplicate random code makes
        // SaveChangesAsync throw instead of storing two rows.
        modelBuilder.Entity<MysteryCodes>().HasIndex(x => x.Code).IsUnique();
    }
}
