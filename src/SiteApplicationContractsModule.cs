/*
 * Registers SiteResource with ABP localization during service configuration, with zh-Hans as its
 * default culture.
 */
using QuaviNia.XTime.Site.Localization;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;

namespace QuaviNia.XTime.Site;

public class SiteApplicationContractsModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpLocalizationOptions>(options =>
        {
            options.Resources.Add<SiteResource>("zh-Hans");
        });
    }
}
