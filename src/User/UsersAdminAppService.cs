/*
 * Admin reads of identity users: one user by id, or a page of the users that hold a named role.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.User.Admin.Dtos;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Identity;

namespace QuaviNia.XTime.Site.User;

public interface IUsersAdminAppService
{
    Task<IdentityUserDto> GetUserAsync(Guid id);

    /// <summary>The page of users in the role RoleName.</summary>
    Task<PagedResultDto<IdentityUserDto>> GetPageInRoleAsync(UsersInRolePageRequestDto input);
}

public class UsersAdminAppService : SiteAppService, IUsersAdminAppService, ITransientDependency
{
    public UsersAdminAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    public Task<IdentityUserDto> GetUserAsync(Guid id) => GetDtoAsync<IdentityUser, IdentityUserDto>(id);

    public Task<PagedResultDto<IdentityUserDto>> GetPageInRoleAsync(UsersInRolePageRequestDto input)
    {
        // Builds a query of user ids from the user-role links whose role has that exact name. It
        // is not run here. It is nested into the users query below and used with Contains.
        var userIds = DbContext.UserRoles.Join(DbContext.Roles.Where(x => x.Name == input.RoleName), x => x.RoleId, x => x.Id, (userRole, _) => userRole.UserId);
        // The users are ordered by UserName.
        return GetPageDtoAsync<IdentityUser, IdentityUserDto>(DbContext.Users.Where(x => userIds.Contains(x.Id)), input, "UserName");
    }
}
