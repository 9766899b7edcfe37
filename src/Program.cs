/*
 * Starts the web host. The ABP services of SiteHostModule are added and initialized first, which
 * also prepares the database. Authentication, authorization and controller routes are set up next,
 * and then the app runs.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using QuaviNia.XTime.Site;

var builder = WebApplication.CreateBuilder(args);
builder.Services.ReplaceConfiguration(builder.Configuration);
var abpApplication = builder.Services.AddApplication<SiteHostModule>();
var app = builder.Build();
await abpApplication.InitializeAsync(app.Services);
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
await app.RunAsync();

public partial class Program
{
}
