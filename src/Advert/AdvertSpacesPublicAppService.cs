/*
 * Public reading of an advert space with its adverts, found either by Id or by Code. Both public
 * overloads build a predicate and a key text and hand them to one private method. That method
 * loads the space, maps it, and fills its Adverts list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Mapster;
using Microsoft.EntityFrameworkCore;
using QuaviNia.XTime.Site.Advert.Admin.Dtos;
using QuaviNia.XTime.Site.Advert.Public.Dtos;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Advert;

public interface IAdvertSpacesPublicAppService
{
    Task<AdvertSpaceAdvertsResponseDto> SelectAdvertAsync(AdvertSpaceAdvertsRequestDto input);

    Task<AdvertSpaceAdvertsResponseDto> SelectAdvertAsync(AdvertSpaceCodeAdvertsRequestDto input);
}

public class AdvertSpacesPublicAppService : SiteAppService, IAdvertSpacesPublicAppService, ITransientDependency
{
    public AdvertSpacesPublicAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    public Task<AdvertSpaceAdvertsResponseDto> SelectAdvertAsync(AdvertSpaceAdvertsRequestDto input)
    {
        // The Guid's string form serves only as the key in the error message.
        return SelectAdvertAsync(x => x.Id == input.Id, input.Id.ToString());
    }

    public Task<AdvertSpaceAdvertsResponseDto> SelectAdvertAsync(AdvertSpaceCodeAdvertsRequestDto input)
    {
        return SelectAdvertAsync(x => x.Code == input.Code, input.Code);
    }

    private async Task<AdvertSpaceAdvertsResponseDto> SelectAdvertAsync(Expression<Func<AdvertSpaces, bool>> predicate, string key)
    {
        // FirstOrDefaultAsync is given no ordering, so if several spaces share a Code any one of
        // them may come back; when none matches, UserFriendlyException is thrown with the key
        // appended to its message.
        var space = await DbContext.AdvertSpaces.FirstOrDefaultAsync(predicate).ConfigureAwait(false)
                    ?? throw new UserFriendlyException("广告位不存在: " + key);
        var response = space.Adapt<AdvertSpaceAdvertsResponseDto>();
        // Adverts are sorted by Sort ascending; a space with none gets an empty list.
        response.Adverts = (await DbContext.Adverts.Where(x => x.AdvertSpaceId == space.Id).OrderBy(x => x.Sort)
            .ToListAsync().ConfigureAwait(false)).Adapt<List<AdvertsDto>>();
        return response;
    }
}
