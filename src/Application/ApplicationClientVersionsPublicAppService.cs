/*
 * Gives a client app its latest version. The versions of the requested client are ordered by
 * VersionCode descending, and the first one is mapped to the public DTO.
 */
using System.Linq;
using System.Threading.Tasks;
using Mapster;
using Microsoft.EntityFrameworkCore;
using QuaviNia.XTime.Site.Application.Public.Dtos;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Application;

public interface IApplicationClientVersionsPublicAppService
{
    Task<ApplicationClientVersionsDto> Select(ApplicationClientVersionsSelectRequestDto input);
}

public class ApplicationClientVersionsPublicAppService : SiteAppService, IApplicationClientVersionsPublicAppService, ITransientDependency
{
    public ApplicationClientVersionsPublicAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    /// <summary>The newest version of the client: the highest VersionCode.</summary>
    public async Task<ApplicationClientVersionsDto> Select(ApplicationClientVersionsSelectRequestDto input)
    {
        // Codes 3, 7 and 5 return the 7; among equal VersionCodes the database picks. A client
        // with no versions throws UserFriendlyException with the client Id appended.
        var version = await DbContext.ApplicationClientVersions.Where(x => x.ApplicationClientId == input.ApplicationClientId)
                          .OrderByDescending(x => x.VersionCode).FirstOrDefaultAsync().ConfigureAwait(false)
                      ?? throw new UserFriendlyException("该客户端还没有版本: " + input.ApplicationClientId);
        return version.Adapt<ApplicationClientVersionsDto>();
    }
}
