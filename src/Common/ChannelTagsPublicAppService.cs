/*
 * Lists the tags of one channel, page by page, for public callers. ReadOnlyAppService supplies
 * GetPageAsync, and the class adds only a filter that narrows the query to the requested channel.
 */
using System.Linq;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.Common.Public.Dtos;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Common.Public;

/// <summary>The tags that belong to a channel.</summary>
public interface IChannelTagsPublicAppService
{
    Task<PagedResultDto<ChannelTagsPageDto>> GetPageAsync(ChannelTagsPageRequestDto input);
}

public class ChannelTagsPublicAppService : ReadOnlyAppService<Tags, ChannelTagsPageDto, ChannelTagsPageDto, ChannelTagsPageRequestDto>,
    IChannelTagsPublicAppService, ITransientDependency
{
    public ChannelTagsPublicAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    protected override IQueryable<Tags> Filter(IQueryable<Tags> query, ChannelTagsPageRequestDto input)
    {
        // ChannelId is a non-nullable Guid on this request, so the filter always applies, unlike
        // the admin filter that skips an unset channel; tags whose ChannelId is null never match.
        return query.Where(x => x.ChannelId == input.ChannelId);
    }
}
