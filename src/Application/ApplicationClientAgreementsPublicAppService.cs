/*
 * Public reading of client agreements, either by Id or by the pair of client Id and agreement
 * Code. Lookup by Id is left to GetDtoAsync in the base. Lookup by pair queries the table directly
 * and maps the row with Mapster.
 */
using System;
using System.Threading.Tasks;
using Mapster;
using Microsoft.EntityFrameworkCore;
using QuaviNia.XTime.Site.Application.Public.Dtos;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Application;

public interface IApplicationClientAgreementsPublicAppService
{
    Task<ApplicationClientAgreementsDto> GetAsync(Guid id);

    Task<ApplicationClientAgreementsDto> GetAsync(ApplicationClientAgreementsGetRequestDto input);
}

public class ApplicationClientAgreementsPublicAppService : SiteAppService, IApplicationClientAgreementsPublicAppService, ITransientDependency
{
    public ApplicationClientAgreementsPublicAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    public Task<ApplicationClientAgreementsDto> GetAsync(Guid id) => GetDtoAsync<ApplicationClientAgreements, ApplicationClientAgreementsDto>(id);

    public async Task<ApplicationClientAgreementsDto> GetAsync(ApplicationClientAgreementsGetRequestDto input)
    {
        // Both ApplicationClientId and Code must match. With no ordering, duplicates of the pair
        // yield any one row, and when none matches UserFriendlyException is thrown naming the
        // Code.
        var agreement = await DbContext.ApplicationClientAgreements
                            .FirstOrDefaultAsync(x => x.ApplicationClientId == input.ApplicationClientId && x.Code == input.Code).ConfigureAwait(false)
                        ?? throw new UserFriendlyException("协议不存在: " + input.Code);
        return agreement.Adapt<ApplicationClientAgreementsDto>();
    }
}
