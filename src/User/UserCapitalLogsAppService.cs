/*
 * Pages the signed-in user's capital log rows, newest first. It filters the table to the caller's
 * user id and hands the query to the shared GetPageDtoAsync with the "CreationTime desc" sorting.
 */
using System.Linq;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.User.App.Dtos;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Users;

namespace QuaviNia.XTime.Site.User;

public interface IUserCapitalLogsAppService
{
    /// <summary>The caller's capital log rows, newest first.</summary>
    Task<PagedResultDto<UserCapitalLogsPageDto>> GetPageAsync(UserCapitalLogsPageRequestDto input);
}

public class UserCapitalLogsAppService : SiteAppService, IUserCapitalLogsAppService, ITransientDependency
{
    private readonly ICurrentUser _currentUser;

    public UserCapitalLogsAppService(SiteDbContext dbContext, ICurrentUser currentUser)
        : base(dbContext)
    {
        _currentUser = currentUser;
    }

    public Task<PagedResultDto<UserCapitalLogsPageDto>> GetPageAsync(UserCapitalLogsPageRequestDto input)
    {
        // The filter compares against the nullable current user id. A caller with no id compares
        // the Guid column with null and matches no rows.
        return GetPageDtoAsync<UserCapitalLogs, UserCapitalLogsPageDto>(DbContext.UserCapitalLogs.Where(x => x.UserId == _currentUser.Id), input, "CreationTime desc");
    }
}
