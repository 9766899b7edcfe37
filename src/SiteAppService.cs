/*
 * Shared bodies for the entity services. SiteAppService holds the SiteDbContext and the generic
 * steps. ReadOnlyAppService builds get and page on them with an overridable Filter and a default
 * order, and CrudAppService adds insert, update and delete. Each write saves at once, and every
 * lookup by id goes through FindEntityAsync, so a missing record fails the same way everywhere.
 */
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Mapster;
using Microsoft.EntityFrameworkCore;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using Volo.Abp;
using Volo.Abp.Application.Dtos;

namespace QuaviNia.XTime.Site;

/// <summary>
/// The plain get / page / insert / update / delete bodies that the application services share,
/// over SiteDbContext, mapping with Mapster.
/// </summary>
public abstract class SiteAppService
{
    protected SiteDbContext DbContext { get; }

    protected SiteAppService(SiteDbContext dbContext)
    {
        DbContext = dbContext;
    }

    protected async Task<TEntity> FindEntityAsync<TEntity>(Guid id)
        where TEntity : class
    {
        // FindAsync looks up by primary key, checking tracked entities first. An unknown id throws
        // UserFriendlyException with code NotFound.
        return await DbContext.Set<TEntity>().FindAsync(id).ConfigureAwait(false)
               ?? throw new UserFriendlyException("记录不存在: " + id, "NotFound");
    }

    protected async Task<TDto> GetDtoAsync<TEntity, TDto>(Guid id)
        where TEntity : class
    {
        return (await FindEntityAsync<TEntity>(id).ConfigureAwait(false)).Adapt<TDto>();
    }

    protected static async Task<PagedResultDto<TDto>> GetPageDtoAsync<TEntity, TDto>(IQueryable<TEntity> query,
        PageRequestDto input, string defaultSorting = "Id")
    {
        // Counted before ordering and paging, so TotalCount is every row the filter keeps, not the
        // page length.
        var totalCount = await query.LongCountAsync().ConfigureAwait(false);
        // Sorting is a Dynamic LINQ order string such as "Name desc", and a blank one uses
        // defaultSorting. With PageIndex 2, PageSize 10 and 25 rows, rows 11 to 20 are read and
        // TotalCount is 25.
        var items = await query.OrderBy(string.IsNullOrWhiteSpace(input.Sorting) ? defaultSorting : input.Sorting)
            .Skip(input.GetSkipCount()).Take(input.PageSize).ToListAsync().ConfigureAwait(false);
        return new PagedResultDto<TDto>(totalCount, items.Adapt<TDto[]>());
    }

    protected async Task<TResponse> InsertDtoAsync<TEntity, TResponse>(object input, Action<TEntity> initialize = null)
        where TEntity : class
    {
        var entity = input.Adapt<TEntity>();
        // Runs after mapping and before Add, so it can set values the input lacks.
        initialize?.Invoke(entity);
        DbContext.Add(entity);
        await DbContext.SaveChangesAsync().ConfigureAwait(false);
        // Mapped after saving, so values set during the save appear in the response.
        return entity.Adapt<TResponse>();
    }

    protected async Task<TResponse> UpdateDtoAsync<TEntity, TResponse>(Guid id, object input)
        where TEntity : class
    {
        var entity = await FindEntityAsync<TEntity>(id).ConfigureAwait(false);
        // Maps with the input's runtime type onto the tracked entity, so members of a derived
        // update type are copied too. Update types carry no Id, so the key stays as found.
        input.Adapt(entity, input.GetType(), typeof(TEntity));
        await DbContext.SaveChangesAsync().ConfigureAwait(false);
        return entity.Adapt<TResponse>();
    }

    protected async Task DeleteEntityAsync<TEntity>(Guid id)
        where TEntity : class
    {
        // FindEntityAsync throws for an unknown id, so Remove never receives null.
        DbContext.Remove(await FindEntityAsync<TEntity>(id).ConfigureAwait(false));
        await DbContext.SaveChangesAsync().ConfigureAwait(false);
    }
}

/// <summary>Get by id and page for one entity; Filter narrows the page to what its request asks.</summary>
public abstract class ReadOnlyAppService<TEntity, TDto, TPageDto, TPageRequest> : SiteAppService
    where TEntity : class
    where TPageRequest : PageRequestDto
{
    protected ReadOnlyAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    /// <summary>
    /// Used when the request gives no Sorting; it must name a property of TEntity.
    /// </summary>
    protected virtual string DefaultSorting => "Sort";

    /// <summary>
    /// Returns the query unchanged, so pages hold every row unless a subclass narrows it.
    /// </summary>
    protected virtual IQueryable<TEntity> Filter(IQueryable<TEntity> query, TPageRequest input) => query;

    public virtual Task<TDto> GetAsync(Guid id) => GetDtoAsync<TEntity, TDto>(id);

    public virtual Task<PagedResultDto<TPageDto>> GetPageAsync(TPageRequest input)
    {
        // Filter receives the whole set and may only narrow it; ordering and paging are applied
        // afterwards.
        return GetPageDtoAsync<TEntity, TPageDto>(Filter(DbContext.Set<TEntity>(), input), input, DefaultSorting);
    }
}

/// <summary>Get, page, insert, update and delete for one entity.</summary>
public abstract class CrudAppService<TEntity, TDto, TPageDto, TPageRequest, TCreate, TCreateResponse, TUpdate, TUpdateResponse>
    : ReadOnlyAppService<TEntity, TDto, TPageDto, TPageRequest>
    where TEntity : class
    where TPageRequest : PageRequestDto
{
    protected CrudAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    public virtual Task<TCreateResponse> InsertAsync(TCreate input) => InsertDtoAsync<TEntity, TCreateResponse>(input);

    public virtual Task<TUpdateResponse> UpdateAsync(Guid id, TUpdate input) => UpdateDtoAsync<TEntity, TUpdateResponse>(id, input);

    public virtual Task DeleteAsync(Guid id) => DeleteEntityAsync<TEntity>(id);
}
