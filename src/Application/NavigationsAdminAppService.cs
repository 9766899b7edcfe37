/*
 * Shared navigation logic, plus the admin service for the sites' navigations.
 * NavigationsAppServiceBase adds to CrudAppService an optional ParentId and Name filter, a flat
 * list sorted by Sort for any predicate, and MoveAsync, which re-parents a navigation after
 * walking its new ancestors. The admin service narrows every page and list to rows with a SiteId,
 * looks up the site before inserting, and exposes moves through UpdateParentIdAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Mapster;
using Microsoft.EntityFrameworkCore;
using QuaviNia.XTime.Site.Application.Admin.Dtos;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.Site;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Application;

public interface INavigationsAdminAppService
{
    Task<NavigationsDto> GetAsync(Guid id);

    Task<PagedResultDto<NavigationsPageResponseDto>> GetPageAsync(NavigationsPageRequestDto input);

    Task<NavigationsCreateResponseDto> InsertSiteAsync(NavigationsCreateDto input);

    Task<NavigationsUpdateResponseDto> UpdateAsync(Guid id, NavigationsUpdateDto input);

    Task<List<NavigationsPageResponseDto>> UpdateParentIdAsync(Guid id, NavigationsUpdateParentIdRequestDto input);

    Task<List<NavigationsPageResponseDto>> GetListAsync(NavigationsListRequestDto input);

    Task DeleteAsync(Guid id);
}

/// <summary>The sites' navigations: each has a SiteId.</summary>
public class NavigationsAdminAppService
    : NavigationsAppServiceBase<NavigationsDto, NavigationsPageResponseDto, NavigationsPageRequestDto, NavigationsCreateDto, NavigationsCreateResponseDto, NavigationsUpdateDto, NavigationsUpdateResponseDto>,
        INavigationsAdminAppService, ITransientDependency
{
    public NavigationsAdminAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    protected override IQueryable<Navigations> Filter(IQueryable<Navigations> query, NavigationsPageRequestDto input)
    {
        // The base filter runs first, then rows without a SiteId are dropped, then the optional
        // site match is applied, so host navigations never appear here.
        return base.Filter(query, input).Where(x => x.SiteId != null).WhereIf(input.SiteId.HasValue, x => x.SiteId == input.SiteId);
    }

    /// <summary>Creates a navigation of the site input.SiteId, which must exist.</summary>
    public async Task<NavigationsCreateResponseDto> InsertSiteAsync(NavigationsCreateDto input)
    {
        // A null SiteId is looked up as Guid.Empty; the site that is found is discarded, since the
        // call serves only for its lookup.
        await FindEntityAsync<Sites>(input.SiteId ?? Guid.Empty).ConfigureAwait(false);
        return await InsertAsync(input).ConfigureAwait(false);
    }

    public Task<List<NavigationsPageResponseDto>> UpdateParentIdAsync(Guid id, NavigationsUpdateParentIdRequestDto input) => MoveAsync(id, input.ParentId);

    public Task<List<NavigationsPageResponseDto>> GetListAsync(NavigationsListRequestDto input)
    {
        // Without a SiteId the list spans all sites, still leaving out host navigations.
        return input.SiteId.HasValue ? GetListDtoAsync(x => x.SiteId == input.SiteId) : GetListDtoAsync(x => x.SiteId != null);
    }
}

/// <summary>Navigations of one scope (a site's or the host's), with moves between parents.</summary>
public abstract class NavigationsAppServiceBase<TDto, TPageDto, TPageRequest, TCreate, TCreateResponse, TUpdate, TUpdateResponse>
    : CrudAppService<Navigations, TDto, TPageDto, TPageRequest, TCreate, TCreateResponse, TUpdate, TUpdateResponse>
    where TPageRequest : NavigationsPageRequestDto
{
    protected NavigationsAppServiceBase(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    protected override IQueryable<Navigations> Filter(IQueryable<Navigations> query, TPageRequest input)
    {
        // Without a ParentId every level is paged, not only the top, so a null ParentId cannot
        // select top-level rows.
        return query.WhereIf(input.ParentId.HasValue, x => x.ParentId == input.ParentId)
            .WhereIf(!string.IsNullOrEmpty(input.Name), x => x.Name.Contains(input.Name));
    }

    protected async Task<List<TPageDto>> GetListDtoAsync(Expression<Func<Navigations, bool>> predicate)
    {
        // One flat list in which all levels are mixed and ordered only by Sort.
        var navigations = await DbContext.Navigations.Where(predicate).OrderBy(x => x.Sort).ToListAsync().ConfigureAwait(false);
        return navigations.Adapt<List<TPageDto>>();
    }

    /// <summary>
    /// Puts the navigation under parentId (the top level when null), which must not be the
    /// navigation itself nor one under it; answers the navigations of its scope.
    /// </summary>
    protected async Task<List<TPageDto>> MoveAsync(Guid id, Guid? parentId)
    {
        var navigation = await FindEntityAsync<Navigations>(id).ConfigureAwait(false);
        // Walks up from the new parent, loading each ancestor and following its ParentId until the
        // top is reached. In a tree A > B > C, moving A under C visits C, then B, then A, and
        // throws. Moving C under A visits A, finds no parent and stops. A null parentId skips the
        // loop.
        for (var ancestorId = parentId; ancestorId.HasValue; ancestorId = (await FindEntityAsync<Navigations>(ancestorId.Value).ConfigureAwait(false)).ParentId)
        {
            if (ancestorId == id)
            {
                throw new UserFriendlyException("不能移动到自身或其下级导航之下");
            }
        }

        // The move is written only after no ancestor has matched id.
        navigation.ParentId = parentId;
        await DbContext.SaveChangesAsync().ConfigureAwait(false);
        // The scope is the moved row's SiteId; when that is null, EF Core's default null semantics
        // make the comparison select the host's navigations.
        return await GetListDtoAsync(x => x.SiteId == navigation.SiteId).ConfigureAwait(false);
    }
}
