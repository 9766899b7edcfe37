/*
 * ABP module that adds this assembly's controllers to MVC and lets the site localization resource
 * fall back to ABP UI texts.
 */
using QuaviNia.XTime.Site.Localization;
using Localization.Resources.AbpUi;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Microsoft.Extensions.DependencyInjection;

namespace QuaviNia.XTime.Site;

[DependsOn(
    typeof(SiteApplicationContractsModule),
    typeof(AbpAspNetCoreMvcModule))]
public class SiteHttpApiModule : AbpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        PreConfigure<IMvcBuilder>(mvcBuilder =>
        {
            // Without this application part MVC would not discover the controllers here, and the
            // IfNotExists form keeps a second registration from duplicating them.
            mvcBuilder.AddApplicationPartIfNotExists(typeof(SiteHttpApiModule).Assembly);
        });
    }

    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpLocalizationOptions>(options =>
        {
            // Keys missing from SiteResource are then looked up in AbpUiResource.
            options.Resources
                .Get<SiteResource>()
                .AddBaseTypes(
                    typeof(AbpUiResource)
                );
        });
    }
}
