/*
 * Admin side of advert spaces. The CrudAppService base supplies get, page, insert and update. This
 * class narrows paging by name, pages the adverts of one space, and deletes a space together with
 * its adverts on the SiteDbContext passed to the base.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Mapster;
using QuaviNia.XTime.Site.Advert.Admin.Dtos;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Advert;

public interface IAdvertSpacesAdminAppService
{
    Task<AdvertSpacesDto> GetAsync(Guid id);

    Task<PagedResultDto<AdvertSpacesPageDto>> GetPageAsync(AdvertSpacePageRequestDto input);

    Task<AdvertSpacesCreateResponseDto> InsertAsync(AdvertSpacesCreateDto input);

    Task<AdvertSpacesUpdateResponseDto> UpdateAsync(Guid id, AdvertSpacesUpdateDto input);

    Task<PagedResultDto<AdvertsPageDto>> SelectAdvertAsync(AdvertPageAdminRequest input);

    Task<AdvertSpacesDeleteResponseDto> DeleteAsync(Guid id);
}

public class AdvertSpacesAdminAppService
    : CrudAppService<AdvertSpaces, AdvertSpacesDto, AdvertSpacesPageDto, AdvertSpacePageRequestDto, AdvertSpacesCreateDto, AdvertSpacesCreateResponseDto, AdvertSpacesUpdateDto, AdvertSpacesUpdateResponseDto>,
        IAdvertSpacesAdminAppService, ITransientDependency
{
    public AdvertSpacesAdminAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    protected override IQueryable<AdvertSpaces> Filter(IQueryable<AdvertSpaces> query, AdvertSpacePageRequestDto input)
    {
        // ABP's WhereIf applies the name test only when Name is non-empty, so a null or empty Name
        // pages every space; "ban" would keep a space named "Top banner".
        return query.WhereIf(!string.IsNullOrEmpty(input.Name), x => x.Name.Contains(input.Name));
    }

    public Task<PagedResultDto<AdvertsPageDto>> SelectAdvertAsync(AdvertPageAdminRequest input)
    {
        // Only adverts whose AdvertSpaceId equals input.AdvertSpaceId are paged; "Sort" names the
        // Adverts property handed to GetPageDtoAsync.
        return GetPageDtoAsync<Adverts, AdvertsPageDto>(DbContext.Adverts.Where(x => x.AdvertSpaceId == input.AdvertSpaceId), input, "Sort");
    }

    /// <summary>Deletes the space with its adverts.</summary>
    public new async Task<AdvertSpacesDeleteResponseDto> DeleteAsync(Guid id)
    {
        // The space is read before deletion so its values can still be mapped into the response at
        // the end.
        var space = await FindEntityAsync<AdvertSpaces>(id).ConfigureAwait(false);
        // RemoveRange only marks the adverts on this context; they reach the database with its
        // next save.
        DbContext.Adverts.RemoveRange(DbContext.Adverts.Where(x => x.AdvertSpaceId == id));
        await base.DeleteAsync(id).ConfigureAwait(false);
        return space.Adapt<AdvertSpacesDeleteResponseDto>();
    }
}
