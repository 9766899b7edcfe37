/*
 * Admin get, page, insert, update and delete for channels. Pages narrow by name text and site.
 * Delete is replaced by a version that returns the removed channel's data.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Mapster;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.Site.Admin.Dtos;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Site;

public interface IChannelsAdminAppService
{
    Task<ChannelsDto> GetAsync(Guid id);

    Task<PagedResultDto<ChannelsPageDto>> GetPageAsync(ChannelsPageRequestDto input);

    Task<ChannelsCreateResponseDto> InsertAsync(ChannelsCreateDto input);

    Task<ChannelsUpdateResponseDto> UpdateAsync(Guid id, ChannelsUpdateDto input);

    Task<ChannelsDeleteResponseDto> DeleteAsync(Guid id);
}

public class ChannelsAdminAppService
    : CrudAppService<Channels, ChannelsDto, ChannelsPageDto, ChannelsPageRequestDto, ChannelsCreateDto, ChannelsCreateResponseDto, ChannelsUpdateDto, ChannelsUpdateResponseDto>,
        IChannelsAdminAppService, ITransientDependency
{
    public ChannelsAdminAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    protected override IQueryable<Channels> Filter(IQueryable<Channels> query, ChannelsPageRequestDto input)
    {
        // Each condition applies only when set: a SiteId keeps that site's channels, and a Name
        // keeps channels whose names contain the text.
        return query.WhereIf(!string.IsNullOrEmpty(input.Name), x => x.Name.Contains(input.Name))
            .WhereIf(input.SiteId.HasValue, x => x.SiteId == input.SiteId);
    }

    /// <summary>
    /// Hides the inherited DeleteAsync, which returns no data. IChannelsAdminAppService binds to
    /// this method, but a call through a CrudAppService reference runs the base one.
    /// </summary>
    public new async Task<ChannelsDeleteResponseDto> DeleteAsync(Guid id)
    {
        // Loading first throws NotFound for an unknown id before anything is removed, and it keeps
        // the values to return.
        var channel = await FindEntityAsync<Channels>(id).ConfigureAwait(false);
        // The base call loads by key again, which EF Core answers from the already tracked
        // instance, then removes the entity and saves.
        await base.DeleteAsync(id).ConfigureAwait(false);
        // Mapped from the in-memory instance, which still holds its values after the row is
        // deleted.
        return channel.Adapt<ChannelsDeleteResponseDto>();
    }
}
