/*
 * Lets the signed-in user change their own password. The user is loaded by the current user's Id,
 * the current password is checked, and the new password is set and saved through the shared
 * SiteDbContext.
 */
using System.Threading.Tasks;
using QuaviNia.XTime.Site.Account.App.Dtos;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.Grant;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Identity;
using Volo.Abp.Users;

namespace QuaviNia.XTime.Site.Account;

public interface IAccountsAppService
{
    /// <summary>Changes the caller's password when CurrentPassword matches: true; false otherwise.</summary>
    Task<bool> ChangePassworAsync(ChangePassowordRequestDto input);
}

public class AccountsAppService : SiteAppService, IAccountsAppService, ITransientDependency
{
    private readonly ICurrentUser _currentUser;

    public AccountsAppService(SiteDbContext dbContext, ICurrentUser currentUser)
        : base(dbContext)
    {
        _currentUser = currentUser;
    }

    public async Task<bool> ChangePassworAsync(ChangePassowordRequestDto input)
    {
        // When there is no current-user Id, GetValueOrDefault turns it into Guid.Empty before the
        // lookup.
        var user = await FindEntityAsync<IdentityUser>(_currentUser.Id.GetValueOrDefault()).ConfigureAwait(false);
        // The empty-password test runs first, so CheckPassword is never called when NewPassword is
        // null or empty, and nothing is written on either failure.
        if (string.IsNullOrEmpty(input.NewPassword) || !user.CheckPassword(input.CurrentPassword))
        {
            return false;
        }

        user.SetPassword(input.NewPassword);
        await DbContext.SaveChangesAsync().ConfigureAwait(false);
        return true;
    }
}
