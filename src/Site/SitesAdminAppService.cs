/*
 * Admin get, page, insert and update for sites on CrudAppService, with pages narrowed by name
 * text. The interface has no delete, though the inherited DeleteAsync stays public on the class.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.Site.Admin.Dtos;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Site;

public interface ISitesAdminAppService
{
    Task<SitesDto> GetAsync(Guid id);

    Task<PagedResultDto<SitesPageDto>> GetPageAsync(SitesPageRequestDto input);

    Task<SitesCreateResponseDto> InsertAsync(SitesCreateDto input);

    Task<SitesUpdateResponseDto> UpdateAsync(Guid id, SitesUpdateDto input);
}

public class SitesAdminAppService
    : CrudAppService<Sites, SitesDto, SitesPageDto, SitesPageRequestDto, SitesCreateDto, SitesCreateResponseDto, SitesUpdateDto, SitesUpdateResponseDto>,
        ISitesAdminAppService, ITransientDependency
{
    public SitesAdminAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    protected override IQueryable<Sites> Filter(IQueryable<Sites> query, SitesPageRequestDto input)
    {
        // A null or empty Name keeps every site; otherwise sites whose names contain the text are
        // kept.
        return query.WhereIf(!string.IsNullOrEmpty(input.Name), x => x.Name.Contains(input.Name));
    }
}
