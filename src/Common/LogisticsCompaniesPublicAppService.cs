/*
 * Read-only paged listing of logistics companies for public callers. ReadOnlyAppService supplies
 * GetPageAsync, and this class adds the same optional name filter as the admin service.
 */
using System.Linq;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.Common.Public.Dtos;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Common.Public;

public interface ILogisticsCompaniesPublicAppService
{
    Task<PagedResultDto<LogisticsCompaniesPageDto>> GetPageAsync(LogisticsCompaniesPageRequestDto input);
}

public class LogisticsCompaniesPublicAppService
    : ReadOnlyAppService<LogisticsCompanies, LogisticsCompaniesPageDto, LogisticsCompaniesPageDto, LogisticsCompaniesPageRequestDto>,
        ILogisticsCompaniesPublicAppService, ITransientDependency
{
    public LogisticsCompaniesPublicAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    protected override IQueryable<LogisticsCompanies> Filter(IQueryable<LogisticsCompanies> query, LogisticsCompaniesPageRequestDto input)
    {
        // This repeats the admin service's filter rather than sharing it, so changing one filter
        // does not change the other.
        return query.WhereIf(!string.IsNullOrEmpty(input.Name), x => x.Name.Contains(input.Name));
    }
}
