/*
 * Exposes paged reads of Payments rows as PaymentsPageDto through ReadOnlyAppService, which must
 * supply GetPageAsync for the interface because this class declares only a constructor that hands
 * its SiteDbContext to the base.
 */
using System.Threading.Tasks;
using QuaviNia.XTime.Site.Application.App.Dtos;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.Application;

/// <summary>The payment methods: rows of the Payments table.</summary>
public interface IPaymentsAppService
{
    Task<PagedResultDto<PaymentsPageDto>> GetPageAsync(PaymentsPageRequestDto input);
}

public class PaymentsAppService : ReadOnlyAppService<Payments, PaymentsPageDto, PaymentsPageDto, PaymentsPageRequestDto>,
    IPaymentsAppService, ITransientDependency
{
    public PaymentsAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }
}
