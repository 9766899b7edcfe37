/*
 * Host-facing service for the navigations that belong to no site. It reuses
 * NavigationsAppServiceBase and pins every page, list and insert to a null SiteId, while moves go
 * through the shared MoveAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.Application.Host.Dtos;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Application;

public interface INavigationsHostAppService
{
    Task<NavigationsDto> GetAsync(Guid id);

    Task<PagedResultDto<NavigationsPageResponseDto>> GetPageAsync(NavigationsPageRequestDto input);

    Task<NavigationsCreateResponseDto> InsertAsync(NavigationsCreateDto input);

    Task<NavigationsUpdateResponseDto> UpdateAsync(Guid id, NavigationsUpdateDto input);

    Task<List<NavigationsPageResponseDto>> UpdateParentIdAsync(Guid id, NavigationsUpdateParentIdRequestDto input);

    Task<List<NavigationsPageResponseDto>> GetListAsync(NavigationsListRequestDto input);

    Task DeleteAsync(Guid id);
}

/// <summary>The host's own navigations: those with no SiteId.</summary>
public class NavigationsHostAppService
    : NavigationsAppServiceBase<NavigationsDto, NavigationsPageResponseDto, NavigationsPageRequestDto, NavigationsCreateDto, NavigationsCreateResponseDto, NavigationsUpdateDto, NavigationsUpdateResponseDto>,
        INavigationsHostAppService, ITransientDependency
{
    public NavigationsHostAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    protected override IQueryable<Navigations> Filter(IQueryable<Navigations> query, NavigationsPageRequestDto input)
    {
        // Any SiteId in the request is ignored, and only rows with no site are kept.
        return base.Filter(query, input).Where(x => x.SiteId == null);
    }

    public override Task<NavigationsCreateResponseDto> InsertAsync(NavigationsCreateDto input)
    {
        // Overwriting the caller's SiteId keeps host inserts in the host scope; this changes the
        // input object itself.
        input.SiteId = null;
        return base.InsertAsync(input);
    }

    /// <summary>
    /// The move answers with the list of the moved navigation's own scope, which here is the
    /// host's.
    /// </summary>
    public Task<List<NavigationsPageResponseDto>> UpdateParentIdAsync(Guid id, NavigationsUpdateParentIdRequestDto input) => MoveAsync(id, input.ParentId);

    /// <summary>
    /// The request's SiteId is ignored, and the whole host list comes back ordered by Sort.
    /// </summary>
    public Task<List<NavigationsPageResponseDto>> GetListAsync(NavigationsListRequestDto input) => GetListDtoAsync(x => x.SiteId == null);
}
