/*
 * Pages the signed-in user's points log rows, newest first. It filters the table to the caller's
 * user id and passes the query to the shared GetPageDtoAsync with the "CreationTime desc" sorting.
 */
using System.Linq;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.User.App.Dtos;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Users;

namespace QuaviNia.XTime.Site.User;

public interface IUserPointsLogsAppService
{
    /// <summary>The caller's points log rows, newest first.</summary>
    Task<PagedResultDto<UserPointsLogsPageDto>> GetPageAsync(UserPointsLogsPageRequestDto input);
}

public class UserPointsLogsAppService : SiteAppService, IUserPointsLogsAppService, ITransientDependency
{
    private readonly ICurrentUser _currentUser;

    public UserPointsLogsAppService(SiteDbContext dbContext, ICurrentUser currentUser)
        : base(dbContext)
    {
        _currentUser = currentUser;
    }

    public Task<PagedResultDto<UserPointsLogsPageDto>> GetPageAsync(UserPointsLogsPageRequestDto input)
    {
        // A caller with no id compares the Guid column with null and matches no rows.
        return GetPageDtoAsync<UserPointsLogs, UserPointsLogsPageDto>(DbContext.UserPointsLogs.Where(x => x.UserId == _currentUser.Id), input, "CreationTime desc");
    }
}
