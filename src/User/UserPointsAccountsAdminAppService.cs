/*
 * Gives admins a read-only page of points accounts through the shared ReadOnlyAppService base.
 * This class supplies only a default sorting and a filter.
 */
using System.Linq;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.User.Admin.Dtos;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.User;

public interface IUserPointsAccountsAdminAppService
{
    Task<PagedResultDto<UserPointsAccountsPageDto>> GetPageAsync(UserPointsAccountsPageRequestDto input);
}

public class UserPointsAccountsAdminAppService
    : ReadOnlyAppService<UserPointsAccounts, UserPointsAccountsPageDto, UserPointsAccountsPageDto, UserPointsAccountsPageRequestDto>,
        IUserPointsAccountsAdminAppService, ITransientDependency
{
    public UserPointsAccountsAdminAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    /// <summary>
    /// The default sorting the base uses: the highest points first.
    /// </summary>
    protected override string DefaultSorting => "Points desc";

    protected override IQueryable<UserPointsAccounts> Filter(IQueryable<UserPointsAccounts> query, UserPointsAccountsPageRequestDto input)
    {
        // Only a given UserId narrows the query. Without one, every account is listed.
        return query.WhereIf(input.UserId.HasValue, x => x.UserId == input.UserId);
    }
}
