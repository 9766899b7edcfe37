/*
 * Read-only get and page for brands with the public DTOs, filtering pages by name the same way as
 * the admin service.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.Site.Public.Dtos;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Site;

public interface IBrandsPublicAppService
{
    Task<BrandsDto> GetAsync(Guid id);

    Task<PagedResultDto<BrandsPageDto>> GetPageAsync(BrandsPageRequestDto input);
}

public class BrandsPublicAppService : ReadOnlyAppService<Brands, BrandsDto, BrandsPageDto, BrandsPageRequestDto>,
    IBrandsPublicAppService, ITransientDependency
{
    public BrandsPublicAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    /// <summary>
    /// An unset Name means no filter. Sorting and paging come from ReadOnlyAppService, ordered by
    /// Sort unless the request names another order.
    /// </summary>
    protected override IQueryable<Brands> Filter(IQueryable<Brands> query, BrandsPageRequestDto input)
    {
        return query.WhereIf(!string.IsNullOrEmpty(input.Name), x => x.Name.Contains(input.Name));
    }
}
