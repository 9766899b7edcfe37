/*
 * Admin CRUD for applications on the CrudAppService base, sorted by Name and optionally filtered
 * by a Name substring.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.Application.Admin.Dtos;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Application;

public interface IApplicationsAdminAppService
{
    Task<ApplicationsDto> GetAsync(Guid id);

    Task<PagedResultDto<ApplicationsPageResponseDto>> GetPageAsync(ApplicationsPageRequestDto input);

    Task<ApplicationsCreateResponseDto> InsertAsync(ApplicationsCreateDto input);

    Task<ApplicationsUpdateResponseDto> UpdateAsync(Guid id, ApplicationsUpdateDto input);
}

public class ApplicationsAdminAppService
    : CrudAppService<Applications, ApplicationsDto, ApplicationsPageResponseDto, ApplicationsPageRequestDto, ApplicationsCreateDto, ApplicationsCreateResponseDto, ApplicationsUpdateDto, ApplicationsUpdateResponseDto>,
        IApplicationsAdminAppService, ITransientDependency
{
    public ApplicationsAdminAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    /// <summary>
    /// Dynamic sort text: Name ascending.
    /// </summary>
    protected override string DefaultSorting => "Name";

    protected override IQueryable<Applications> Filter(IQueryable<Applications> query, ApplicationsPageRequestDto input)
    {
        // A null or empty Name returns every application; otherwise only names containing it are
        // kept, so "app" keeps "Web app".
        return query.WhereIf(!string.IsNullOrEmpty(input.Name), x => x.Name.Contains(input.Name));
    }
}
