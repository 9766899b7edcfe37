/*
 * Hosts everything in three steps. PreConfigureServices enables four custom grant types on the
 * OpenIddict server before its services are built. ConfigureServices registers SiteDbContext and
 * hands the same context to audit logging. OnApplicationInitializationAsync runs once at start in
 * its own scope to create the schema and seed the admin role and user.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using OpenIddict.Server;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.Grant;
using Volo.Abp;
using Volo.Abp.Authorization;
using Volo.Abp.AuditLogging.EntityFrameworkCore;
using Volo.Abp.Identity;
using Volo.Abp.Modularity;
using Volo.Abp.OpenIddict;

namespace QuaviNia.XTime.Site;

/// <summary>
/// The program: SQLite through SiteDbContext, the token grants on the OpenIddict server, and on
/// start the schema, role admin and the admin user of Admin:PhoneNumber / Admin:Password.
/// </summary>
[DependsOn(
    typeof(SiteHttpApiModule),
    typeof(AbpOpenIddictAspNetCoreModule))]
public class SiteHostModule : AbpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        PreConfigure<OpenIddictServerBuilder>(builder =>
        {
            // Each string must match, character for character, the grant_type a client sends.
            builder.AllowCustomFlow("PhonePasswrodGrantType")
                .AllowCustomFlow("SMSGrantType")
                .AllowCustomFlow("SceneCodeGrantType")
                .AllowCustomFlow("WeChatMiniProgramGrantType");
        });
    }

    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        var configuration = context.Services.GetConfiguration();
        context.Services.AddDbContext<SiteDbContext>(options => options.UseSqlite(configuration.GetConnectionString("Default")));
        // Resolves to the scoped SiteDbContext, so within a scope audit log entries go through the
        // same instance and database.
        context.Services.AddScoped<IAuditLoggingDbContext>(sp => sp.GetRequiredService<SiteDbContext>());
    }

    public override async Task OnApplicationInitializationAsync(ApplicationInitializationContext context)
    {
        // No request scope exists at start-up, so one is created to resolve the scoped context and
        // dispose of it afterwards.
        using var scope = context.ServiceProvider.CreateScope();
        var dbContext = scope.ServiceProvider.GetRequiredService<SiteDbContext>();
        var configuration = scope.ServiceProvider.GetRequiredService<IConfiguration>();
        // Creates the schema only when the database does not exist yet. It applies no migrations
        // and leaves an existing schema as it is.
        await dbContext.Database.EnsureCreatedAsync().ConfigureAwait(false);

        // The role is looked up by name first, so restarts reuse it instead of adding another.
        var role = await dbContext.Roles.FirstOrDefaultAsync(x => x.Name == AbpAuthorizationPolicyProvider.AdminRoleName).ConfigureAwait(false);
        if (role == null)
        {
            role = new IdentityRole { Id = Guid.NewGuid(), Name = AbpAuthorizationPolicyProvider.AdminRoleName };
            dbContext.Roles.Add(role);
        }

        var phoneNumber = configuration["Admin:PhoneNumber"];
        // The admin is matched by phone number only. If a user with that number exists, that user
        // is left as is, including its password and roles.
        if (!await dbContext.Users.AnyAsync(x => x.PhoneNumber == phoneNumber).ConfigureAwait(false))
        {
            var admin = new IdentityUser { Id = Guid.NewGuid(), UserName = "admin", Name = "admin", PhoneNumber = phoneNumber };
            // A missing Admin:Password makes the hasher throw, which stops start-up.
            admin.SetPassword(configuration["Admin:Password"]);
            dbContext.Users.Add(admin);
            // role.Id is set whether the role was found or just created above, so the link is
            // valid either way.
            dbContext.UserRoles.Add(new IdentityUserRole { UserId = admin.Id, RoleId = role.Id });
        }

        // One save commits the new role, user and link together.
        await dbContext.SaveChangesAsync().ConfigureAwait(false);
    }
}
