// Stand-in for the ABP package Volo.Abp.AspNetCore.Mvc (not served by NuGet here): the controller
// base, the MVC module, the application-part helper and ABP's answer to a UserFriendlyException.
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Auditing;
using Volo.Abp.Modularity;
using Volo.Abp.ObjectMapping;

namespace Volo.Abp.AspNetCore.Mvc;

public abstract class AbpControllerBase : ControllerBase
{
    public Type LocalizationResource { get; set; }

    public IObjectMapper ObjectMapper => HttpContext.RequestServices.GetRequiredService<IObjectMapper>();
}

public class AbpAspNetCoreMvcModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddHttpContextAccessor();
        var mvcBuilder = context.Services.AddControllers(options =>
        {
            options.Conventions.Add(new AbpRemoteServiceBodyConvention());
            options.Filters.Add<AbpExceptionFilter>();
            options.Filters.Add<AbpAuditResourceFilter>();
        });
        context.Services.ExecutePreConfiguredActions(mvcBuilder);
    }
}

public static class AbpMvcBuilderExtensions
{
    public static void AddApplicationPartIfNotExists(this IMvcBuilder mvcBuilder, Assembly assembly)
    {
        if (mvcBuilder.PartManager.ApplicationParts.OfType<AssemblyPart>().All(p => p.Assembly != assembly))
        {
            mvcBuilder.PartManager.ApplicationParts.Add(new AssemblyPart(assembly));
        }
    }
}

/// <summary>
/// As ABP does for [RemoteService] controllers: a complex parameter of a POST or PUT action is
/// bound from the JSON body.
/// </summary>
public class AbpRemoteServiceBodyConvention : IActionModelConvention
{
    public void Apply(ActionModel action)
    {
        if (action.Controller.ControllerType.GetCustomAttribute<RemoteServiceAttribute>(true) == null
            || !action.Attributes.Any(a => a is HttpPostAttribute || a is HttpPutAttribute))
        {
            return;
        }

        foreach (var parameter in action.Parameters.Where(p => p.BindingInfo?.BindingSource == null
                     && !p.ParameterType.IsPrimitive && p.ParameterType != typeof(string)
                     && p.ParameterType != typeof(Guid) && !p.ParameterType.IsEnum))
        {
            parameter.BindingInfo ??= new BindingInfo();
            parameter.BindingInfo.BindingSource = BindingSource.Body;
        }
    }
}

/// <summary>
/// ABP's answer to a thrown exception: 403 with the message of a UserFriendlyException, 500 for
/// anything else, as {"error":{"code":…,"message":…}}.
/// </summary>
public class AbpExceptionFilter : IAsyncExceptionFilter
{
    public Task OnExceptionAsync(ExceptionContext context)
    {
        context.HttpContext.Items[AbpAuditResourceFilter.ExceptionItemKey] = context.Exception;
        var friendly = context.Exception as UserFriendlyException;
        context.Result = new ObjectResult(new
        {
            error = new
            {
                code = friendly?.Code,
                message = friendly?.Message ?? "An internal error occurred during your request!"
            }
        })
        {
            StatusCode = friendly != null ? StatusCodes.Status403Forbidden : StatusCodes.Status500InternalServerError
        };
        context.ExceptionHandled = true;
        return Task.CompletedTask;
    }
}
