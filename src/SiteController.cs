using QuaviNia.XTime.Site.Localization;
using Volo.Abp.AspNetCore.Mvc;

namespace QuaviNia.XTime.Site;

/* Inherit your controllers from this class.
 */
public abstract class SiteController : AbpControllerBase
{
    protected SiteController()
    {
        // Makes L in every derived controller look up texts in SiteResource.
        LocalizationResource = typeof(SiteResource);
    }
}
