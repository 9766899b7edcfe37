/*
 * Reads the signed-in user's points account. When no account row exists yet, it answers a
 * zero-point DTO for the caller's id, so the answer is not null.
 */
using System.Threading.Tasks;
using Mapster;
using Microsoft.EntityFrameworkCore;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.User.App.Dtos;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Users;

namespace QuaviNia.XTime.Site.User;

public interface IUserPointsAccountsAppService
{
    /// <summary>The caller's points account; none kept yet reads as zero points.</summary>
    Task<UserPointsAccountsDto> SelectCurrentAsync();
}

public class UserPointsAccountsAppService : SiteAppService, IUserPointsAccountsAppService, ITransientDependency
{
    private readonly ICurrentUser _currentUser;

    public UserPointsAccountsAppService(SiteDbContext dbContext, ICurrentUser currentUser)
        : base(dbContext)
    {
        _currentUser = currentUser;
    }

    public async Task<UserPointsAccountsDto> SelectCurrentAsync()
    {
        var userId = _currentUser.Id.GetValueOrDefault();
        var account = await DbContext.UserPointsAccounts.FirstOrDefaultAsync(x => x.UserId == userId).ConfigureAwait(false);
        // For example, a user with no row gets { UserId = the caller's id, Points = 0 }, since a
        // long defaults to 0. Nothing is stored.
        return account?.Adapt<UserPointsAccountsDto>() ?? new UserPointsAccountsDto { UserId = userId };
    }
}
