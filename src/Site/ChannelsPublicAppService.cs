/*
 * Read-only lookup of one channel by id for public callers. The page type arguments reuse
 * ChannelsDto and the plain PageRequestDto, and the interface exposes only GetAsync.
 */
using System;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.Site.Public.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Site;

public interface IChannelsPublicAppService
{
    Task<ChannelsDto> GetAsync(Guid id);
}

public class ChannelsPublicAppService : ReadOnlyAppService<Channels, ChannelsDto, ChannelsDto, PageRequestDto>,
    IChannelsPublicAppService, ITransientDependency
{
    public ChannelsPublicAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }
}
