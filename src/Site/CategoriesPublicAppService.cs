/*
 * Read-only access to categories for public callers: paging with a name and parent filter, and
 * SelectAsync as a second name for getting one category by id. The admin service reuses
 * FilterCategories.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.Site.Public.Dtos;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Site;

public interface ICategoriesPublicAppService
{
    Task<PagedResultDto<CategoriesPageDto>> GetPageAsync(CategoriesPageRequestDto input);

    Task<CategoriesDto> SelectAsync(Guid id);
}

public class CategoriesPublicAppService : ReadOnlyAppService<Categories, CategoriesDto, CategoriesPageDto, CategoriesPageRequestDto>,
    ICategoriesPublicAppService, ITransientDependency
{
    public CategoriesPublicAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    /// <summary>
    /// Gives the same result as GetAsync, including the NotFound error for an unknown id.
    /// </summary>
    public Task<CategoriesDto> SelectAsync(Guid id) => GetAsync(id);

    protected override IQueryable<Categories> Filter(IQueryable<Categories> query, CategoriesPageRequestDto input)
    {
        return FilterCategories(query, input);
    }

    /// <summary>
    /// Typed on the admin request so both services can pass their own request; the public request
    /// type derives from it.
    /// </summary>
    internal static IQueryable<Categories> FilterCategories(IQueryable<Categories> query, Admin.Dtos.CategoriesPageRequestDto input)
    {
        // The conditions combine. Name "tea" with a ParentId keeps only that parent's direct
        // children whose name contains "tea". A null ParentId adds no condition, so it does not
        // select top-level categories.
        return query.WhereIf(!string.IsNullOrEmpty(input.Name), x => x.Name.Contains(input.Name))
            .WhereIf(input.ParentId.HasValue, x => x.ParentId == input.ParentId);
    }
}
