/*
 * Public paging of the navigations of one scope on the ReadOnlyAppService base, with optional
 * parent and name filters.
 */
using System.Linq;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.Application.Public.Dtos;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Application;

public interface INavigationsPublicAppService
{
    Task<PagedResultDto<NavigationsPageResponseDto>> GetPageAsync(NavigationsPageRequestDto input);
}

/// <summary>A site's navigations (the host's own when no SiteId is given).</summary>
public class NavigationsPublicAppService : ReadOnlyAppService<Navigations, NavigationsPageResponseDto, NavigationsPageResponseDto, NavigationsPageRequestDto>,
    INavigationsPublicAppService, ITransientDependency
{
    public NavigationsPublicAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    protected override IQueryable<Navigations> Filter(IQueryable<Navigations> query, NavigationsPageRequestDto input)
    {
        // The SiteId match is applied even when SiteId is null, which under EF Core's default null
        // semantics keeps only rows with no site; ParentId and Name narrow the result further only
        // when set.
        return query.Where(x => x.SiteId == input.SiteId).WhereIf(input.ParentId.HasValue, x => x.ParentId == input.ParentId)
            .WhereIf(!string.IsNullOrEmpty(input.Name), x => x.Name.Contains(input.Name));
    }
}
