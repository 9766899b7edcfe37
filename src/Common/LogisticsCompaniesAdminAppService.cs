/*
 * Admin read and write access to logistics companies, built on CrudAppService, which must supply
 * all four interface members since the class declares none of them. The class adds only a name
 * filter for page queries.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.Common.Admin.Dtos;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Common.Admin;

public interface ILogisticsCompaniesAdminAppService
{
    Task<LogisticsCompaniesDto> GetAsync(Guid id);

    Task<PagedResultDto<LogisticsCompaniesPageDto>> GetPageAsync(LogisticsCompaniesPageRequestDto input);

    Task<LogisticsCompaniesCreateResponseDto> InsertAsync(LogisticsCompaniesCreateDto input);

    Task<LogisticsCompaniesUpdateResponseDto> UpdateAsync(Guid id, LogisticsCompaniesUpdateDto input);
}

public class LogisticsCompaniesAdminAppService
    : CrudAppService<LogisticsCompanies, LogisticsCompaniesDto, LogisticsCompaniesPageDto, LogisticsCompaniesPageRequestDto,
            LogisticsCompaniesCreateDto, LogisticsCompaniesCreateResponseDto, LogisticsCompaniesUpdateDto, LogisticsCompaniesUpdateResponseDto>,
        ILogisticsCompaniesAdminAppService, ITransientDependency
{
    public LogisticsCompaniesAdminAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    protected override IQueryable<LogisticsCompanies> Filter(IQueryable<LogisticsCompanies> query, LogisticsCompaniesPageRequestDto input)
    {
        // WhereIf adds the predicate only when its condition holds, so a null or empty Name
        // returns every company. Otherwise Contains is a substring match; for example, "Ex"
        // matches "Express".
        return query.WhereIf(!string.IsNullOrEmpty(input.Name), x => x.Name.Contains(input.Name));
    }
}
