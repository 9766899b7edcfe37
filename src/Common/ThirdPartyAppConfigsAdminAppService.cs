/*
 * Admin access to third-party app configs through CrudAppService. The interface names its
 * single-row read SelectAsync, so the class forwards it to the base GetAsync. The generic
 * arguments bind ThirdPartyAppConfigsCreateResponseDto as the result of both insert and update.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.Common.Admin.Dtos;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Common;

public interface IThirdPartyAppConfigsAdminAppService
{
    Task<ThirdPartyAppConfigsDto> SelectAsync(Guid id);

    Task<PagedResultDto<ThirdPartyAppConfigsPageResponseDto>> GetPageAsync(ThirdPartyAppConfigsPageRequestDto input);

    Task<ThirdPartyAppConfigsCreateResponseDto> InsertAsync(ThirdPartyAppConfigsCreateDto input);

    Task<ThirdPartyAppConfigsCreateResponseDto> UpdateAsync(Guid id, ThirdPartyAppConfigsUpdateDto input);
}

public class ThirdPartyAppConfigsAdminAppService
    : CrudAppService<ThirdPartyAppConfigs, ThirdPartyAppConfigsDto, ThirdPartyAppConfigsPageResponseDto, ThirdPartyAppConfigsPageRequestDto,
            ThirdPartyAppConfigsCreateDto, ThirdPartyAppConfigsCreateResponseDto, ThirdPartyAppConfigsUpdateDto, ThirdPartyAppConfigsCreateResponseDto>,
        IThirdPartyAppConfigsAdminAppService, ITransientDependency
{
    public ThirdPartyAppConfigsAdminAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    /// <summary>
    /// Supplies the base class's default sorting key, the Name column.
    /// </summary>
    protected override string DefaultSorting => "Name";

    public Task<ThirdPartyAppConfigsDto> SelectAsync(Guid id) => GetAsync(id);

    protected override IQueryable<ThirdPartyAppConfigs> Filter(IQueryable<ThirdPartyAppConfigs> query, ThirdPartyAppConfigsPageRequestDto input)
    {
        // Name is a substring match, while AppType must match exactly. Each is skipped when null
        // or empty, and the two combine with AND.
        return query.WhereIf(!string.IsNullOrEmpty(input.Name), x => x.Name.Contains(input.Name))
            .WhereIf(!string.IsNullOrEmpty(input.AppType), x => x.AppType == input.AppType);
    }
}
