/*
 * Empty marker type that names the localization resource registered with zh-Hans.
 */
namespace QuaviNia.XTime.Site.Localization;

public class SiteResource
{
}
