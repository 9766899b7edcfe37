/*
 * Read-only public access to application clients. The ReadOnlyAppService base does the work, and
 * the interface exposes only GetAsync by Id; the public ApplicationClientsDto is used for both
 * single and page results.
 */
using System;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.Application.Public.Dtos;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Application;

public interface IApplicationClientsPublicAppService
{
    Task<ApplicationClientsDto> GetAsync(Guid id);
}

public class ApplicationClientsPublicAppService : ReadOnlyAppService<ApplicationClients, ApplicationClientsDto, ApplicationClientsDto, PageRequestDto>,
    IApplicationClientsPublicAppService, ITransientDependency
{
    public ApplicationClientsPublicAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }
}
