/*
 * Admin CRUD for application clients on the CrudAppService base. Pages are sorted by Name and can
 * be filtered by owning application and by name.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.Application.Admin.Dtos;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Application;

public interface IApplicationClientsAdminAppService
{
    Task<ApplicationClientsDto> GetAsync(Guid id);

    Task<PagedResultDto<ApplicationClientsPageResponseDto>> GetPageAsync(ApplicationClientsPageRequestDto input);

    Task<ApplicationClientsCreateResponseDto> InsertAsync(ApplicationClientsCreateDto input);

    Task<ApplicationClientsUpdateResponseDto> UpdateAsync(Guid id, ApplicationClientsUpdateDto input);
}

public class ApplicationClientsAdminAppService
    : CrudAppService<ApplicationClients, ApplicationClientsDto, ApplicationClientsPageResponseDto, ApplicationClientsPageRequestDto,
            ApplicationClientsCreateDto, ApplicationClientsCreateResponseDto, ApplicationClientsUpdateDto, ApplicationClientsUpdateResponseDto>,
        IApplicationClientsAdminAppService, ITransientDependency
{
    public ApplicationClientsAdminAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    /// <summary>
    /// Dynamic sort text: pages are ordered by Name ascending.
    /// </summary>
    protected override string DefaultSorting => "Name";

    protected override IQueryable<ApplicationClients> Filter(IQueryable<ApplicationClients> query, ApplicationClientsPageRequestDto input)
    {
        // Each filter applies only when its input is set, and the two together narrow by AND.
        // ApplicationId X with Name "web" keeps X's clients whose names contain "web"; with
        // neither set, every client is paged.
        return query.WhereIf(input.ApplicationId.HasValue, x => x.ApplicationId == input.ApplicationId)
            .WhereIf(!string.IsNullOrEmpty(input.Name), x => x.Name.Contains(input.Name));
    }
}
