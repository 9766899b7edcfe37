/*
 * Serves the signed-in user. GetCurrentUserAsync maps the identity user and adds its role names.
 * SetPhonePassword sets the caller's phone number and password after checking that both are given
 * and that no other user has the number.
 */
using System.Threading.Tasks;
using Mapster;
using Microsoft.EntityFrameworkCore;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.Grant;
using QuaviNia.XTime.Site.User.App.Dtos;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Identity;
using Volo.Abp.Users;

namespace QuaviNia.XTime.Site.User;

public interface IUsersAppService
{
    Task<CurrentUserDto> GetCurrentUserAsync();

    /// <summary>Sets the caller's phone number and password, for the phone-password sign-in.</summary>
    Task SetPhonePassword(SetPasswordPhoneRequestDto input);
}

public class UsersAppService : SiteAppService, IUsersAppService, ITransientDependency
{
    private readonly ICurrentUser _currentUser;

    public UsersAppService(SiteDbContext dbContext, ICurrentUser currentUser)
        : base(dbContext)
    {
        _currentUser = currentUser;
    }

    public async Task<CurrentUserDto> GetCurrentUserAsync()
    {
        var user = await FindEntityAsync<IdentityUser>(_currentUser.Id.GetValueOrDefault()).ConfigureAwait(false);
        var currentUser = user.Adapt<CurrentUserDto>();
        // The role names come from a separate query run after the mapping.
        currentUser.Roles = await DbContext.GetRoleNamesAsync(user.Id).ConfigureAwait(false);
        return currentUser;
    }

    public async Task SetPhonePassword(SetPasswordPhoneRequestDto input)
    {
        // A phone number of only spaces is refused. A password is refused only when it is empty,
        // so spaces alone pass.
        if (string.IsNullOrWhiteSpace(input.PhoneNumber) || string.IsNullOrEmpty(input.Password))
        {
            throw new UserFriendlyException("手机号和密码不能为空");
        }

        var user = await FindEntityAsync<IdentityUser>(_currentUser.Id.GetValueOrDefault()).ConfigureAwait(false);
        // The caller itself is left out of the check, so setting one's own current number again is
        // allowed.
        if (await DbContext.Users.AnyAsync(x => x.PhoneNumber == input.PhoneNumber && x.Id != user.Id).ConfigureAwait(false))
        {
            throw new UserFriendlyException("该手机号已被其他用户使用");
        }

        user.PhoneNumber = input.PhoneNumber;
        user.SetPassword(input.Password);
        // The phone number and the password are stored together in one save.
        await DbContext.SaveChangesAsync().ConfigureAwait(false);
    }
}
