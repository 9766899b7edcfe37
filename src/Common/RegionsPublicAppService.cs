/*
 * Lists regions one level at a time for public and admin callers. Both GetListAsync methods call
 * GetChildrenAsync, which queries by ParentId, sorts the rows and maps them with Mapster into the
 * DTO type named by the caller. The admin service inherits everything and supplies only its own
 * DTO types.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Mapster;
using Microsoft.EntityFrameworkCore;
using QuaviNia.XTime.Site.Common.Public.Dtos;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Common.Public
{
    public interface IRegionsPublicAppService
    {
        Task<List<RegionsListResponseDto>> GetListAsync(RegionsListRequestDto input);
    }

    public class RegionsPublicAppService : SiteAppService, IRegionsPublicAppService, ITransientDependency
    {
        public RegionsPublicAppService(SiteDbContext dbContext)
            : base(dbContext)
        {
        }

        public Task<List<RegionsListResponseDto>> GetListAsync(RegionsListRequestDto input) => GetChildrenAsync<RegionsListResponseDto>(input);

        /// <summary>The regions under input.ParentId, the top level when it is null, in sort order.</summary>
        protected async Task<List<TDto>> GetChildrenAsync<TDto>(Admin.Dtos.RegionsListRequestDto input)
        {
            // When input.ParentId is null, EF Core turns the equality into IS NULL, so the
            // top-level regions come back. Rows that tie on Sort are ordered by Code; for example,
            // two regions with Sort 1 are ordered by their codes.
            var regions = await DbContext.Regions.Where(x => x.ParentId == input.ParentId)
                .OrderBy(x => x.Sort).ThenBy(x => x.Code).ToListAsync().ConfigureAwait(false);
            return regions.Adapt<List<TDto>>();
        }
    }
}

namespace QuaviNia.XTime.Site.Common.Admin
{
    public interface IRegionsAdminAppService
    {
        Task<List<Dtos.RegionsListResponseDto>> GetListAsync(Dtos.RegionsListRequestDto input);
    }

    /// <summary>
    /// Reuses the public service's constructor and query. Its GetListAsync differs from the public
    /// one only in the admin request and response types.
    /// </summary>
    public class RegionsAdminAppService : Public.RegionsPublicAppService, IRegionsAdminAppService
    {
        public RegionsAdminAppService(SiteDbContext dbContext)
            : base(dbContext)
        {
        }

        public Task<List<Dtos.RegionsListResponseDto>> GetListAsync(Dtos.RegionsListRequestDto input) => GetChildrenAsync<Dtos.RegionsListResponseDto>(input);
    }
}
