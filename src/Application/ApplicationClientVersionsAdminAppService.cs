/*
 * Admin CRUD for client versions on the CrudAppService base. It adds a newest-first sort text, an
 * optional filter by client, and SelectAsync as a second name for GetAsync.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.Application.Admin.Dtos;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Application;

public interface IApplicationClientVersionsAdminAppService
{
    Task<ApplicationClientVersionsDto> SelectAsync(Guid id);

    Task<ApplicationClientVersionsCreateResponseDto> InsertAsync(ApplicationClientVersionsCreateDto input);

    Task<ApplicationClientVersionsUpdateResponseDto> UpdateAsync(Guid id, ApplicationClientVersionsUpdateDto input);

    Task DeleteAsync(Guid id);

    Task<PagedResultDto<ApplicationClientVersionsPageResponseDto>> GetPageAsync(ApplicationClientVersionsPageRequestDto input);
}

public class ApplicationClientVersionsAdminAppService
    : CrudAppService<ApplicationClientVersions, ApplicationClientVersionsDto, ApplicationClientVersionsPageResponseDto, ApplicationClientVersionsPageRequestDto,
            ApplicationClientVersionsCreateDto, ApplicationClientVersionsCreateResponseDto, ApplicationClientVersionsUpdateDto, ApplicationClientVersionsUpdateResponseDto>,
        IApplicationClientVersionsAdminAppService, ITransientDependency
{
    public ApplicationClientVersionsAdminAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    /// <summary>
    /// A dynamic sort text by VersionCode descending, so codes 3, 7 and 5 come out as 7, 5, 3.
    /// </summary>
    protected override string DefaultSorting => "VersionCode desc";

    /// <summary>
    /// Serves the interface's SelectAsync by delegating to the inherited GetAsync.
    /// </summary>
    public Task<ApplicationClientVersionsDto> SelectAsync(Guid id) => GetAsync(id);

    protected override IQueryable<ApplicationClientVersions> Filter(IQueryable<ApplicationClientVersions> query, ApplicationClientVersionsPageRequestDto input)
    {
        // With no ApplicationClientId, the versions of every client are paged together; with one,
        // only that client's versions.
        return query.WhereIf(input.ApplicationClientId.HasValue, x => x.ApplicationClientId == input.ApplicationClientId);
    }
}
