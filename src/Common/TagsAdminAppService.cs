/*
 * Admin create, read, update and page access to tags through CrudAppService, which must supply the
 * interface members since the class declares none of them. The class adds only the page filter.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.Common.Admin.Dtos;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Common.Admin;

public interface ITagsAdminAppService
{
    Task<TagsDto> GetAsync(Guid id);

    Task<PagedResultDto<TagsPageDto>> GetPageAsync(TagsPageRequestDto input);

    Task<TagsCreateResponseDto> InsertAsync(TagsCreateDto input);

    Task<TagsUpdateResponseDto> UpdateAsync(Guid id, TagsUpdateDto input);
}

public class TagsAdminAppService
    : CrudAppService<Tags, TagsDto, TagsPageDto, TagsPageRequestDto, TagsCreateDto, TagsCreateResponseDto, TagsUpdateDto, TagsUpdateResponseDto>,
        ITagsAdminAppService, ITransientDependency
{
    public TagsAdminAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    protected override IQueryable<Tags> Filter(IQueryable<Tags> query, TagsPageRequestDto input)
    {
        // Both filters are optional and combine with AND. For example, Name "red" plus a ChannelId
        // gives that channel's tags whose names contain "red". With neither set, every tag is
        // returned, including tags with a null ChannelId.
        return query.WhereIf(!string.IsNullOrEmpty(input.Name), x => x.Name.Contains(input.Name))
            .WhereIf(input.ChannelId.HasValue, x => x.ChannelId == input.ChannelId);
    }
}
