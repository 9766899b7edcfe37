/*
 * Admin CRUD for single adverts on the CrudAppService base; the only custom step is that creation
 * first looks up the target advert space.
 */
using System;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.Advert.Admin.Dtos;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Advert;

public interface IAdvertsAdminAppService
{
    Task<AdvertsDto> GetAsync(Guid id);

    Task<AdvertsCreateResponseDto> InsertAsync(AdvertsCreateDto input);

    Task<AdvertsUpdateResponseDto> UpdateAsync(Guid id, AdvertsUpdateDto input);

    Task DeleteAsync(Guid id);
}

public class AdvertsAdminAppService
    : CrudAppService<Adverts, AdvertsDto, AdvertsPageDto, AdvertPageAdminRequest, AdvertsCreateDto, AdvertsCreateResponseDto, AdvertsUpdateDto, AdvertsUpdateResponseDto>,
        IAdvertsAdminAppService, ITransientDependency
{
    public AdvertsAdminAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    /// <summary>Creates the advert in its space, which must exist.</summary>
    public override async Task<AdvertsCreateResponseDto> InsertAsync(AdvertsCreateDto input)
    {
        // The looked-up space is discarded; the call is made only for its lookup, before the
        // advert is inserted.
        await FindEntityAsync<AdvertSpaces>(input.AdvertSpaceId).ConfigureAwait(false);
        // Mapping and storing the advert are left to the inherited InsertAsync.
        return await base.InsertAsync(input).ConfigureAwait(false);
    }
}
