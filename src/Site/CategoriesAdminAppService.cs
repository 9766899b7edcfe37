/*
 * Admin get, page, insert, update and delete for categories on CrudAppService. Its page filter is
 * shared with CategoriesPublicAppService, so both narrow by name and parent in the same way.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.Site.Admin.Dtos;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Site;

public interface ICategoriesAdminAppService
{
    Task<CategoriesDto> GetAsync(Guid id);

    Task<PagedResultDto<CategoriesPageDto>> GetPageAsync(CategoriesPageRequestDto input);

    Task<CategoriesCreateResponseDto> InsertAsync(CategoriesCreateDto input);

    Task<CategoriesUpdateResponseDto> UpdateAsync(Guid id, CategoriesUpdateDto input);

    Task DeleteAsync(Guid id);
}

public class CategoriesAdminAppService
    : CrudAppService<Categories, CategoriesDto, CategoriesPageDto, CategoriesPageRequestDto, CategoriesCreateDto, CategoriesCreateResponseDto, CategoriesUpdateDto, CategoriesUpdateResponseDto>,
        ICategoriesAdminAppService, ITransientDependency
{
    public CategoriesAdminAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    protected override IQueryable<Categories> Filter(IQueryable<Categories> query, CategoriesPageRequestDto input)
    {
        // The shared FilterCategories takes this admin request type directly, so a change there
        // changes the public page as well.
        return CategoriesPublicAppService.FilterCategories(query, input);
    }
}
