/*
 * Admin get, page, insert, update and delete for brands, all inherited from CrudAppService over
 * SiteDbContext. Only the page filter is its own: it keeps brands whose name contains the
 * requested text.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.Site.Admin.Dtos;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Site;

public interface IBrandsAdminAppService
{
    Task<BrandsDto> GetAsync(Guid id);

    Task<PagedResultDto<BrandsPageDto>> GetPageAsync(BrandsPageRequestDto input);

    Task<BrandsCreateResponseDto> InsertAsync(BrandsCreateDto input);

    Task<BrandsUpdateResponseDto> UpdateAsync(Guid id, BrandsUpdateDto input);

    Task DeleteAsync(Guid id);
}

public class BrandsAdminAppService
    : CrudAppService<Brands, BrandsDto, BrandsPageDto, BrandsPageRequestDto, BrandsCreateDto, BrandsCreateResponseDto, BrandsUpdateDto, BrandsUpdateResponseDto>,
        IBrandsAdminAppService, ITransientDependency
{
    public BrandsAdminAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    /// <summary>
    /// A null or empty Name leaves every brand in the page. Otherwise the match is a substring
    /// test, so "ab" finds "Fabric".
    /// </summary>
    protected override IQueryable<Brands> Filter(IQueryable<Brands> query, BrandsPageRequestDto input)
    {
        return query.WhereIf(!string.IsNullOrEmpty(input.Name), x => x.Name.Contains(input.Name));
    }
}
