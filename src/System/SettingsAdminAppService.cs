/*
 * Lists and updates the settings rows through the site DbContext. GetListAsync reads every row,
 * sorted by name. UpdateAsync changes the value of each named row in place, or adds a row for a
 * new name, and then saves once.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Mapster;
using Microsoft.EntityFrameworkCore;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.System.Admin.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.System;

public interface ISettingsAdminAppService
{
    Task<List<SettingOutput>> GetListAsync();

    Task UpdateAsync(UpdateSettingRequest input);
}

/// <summary>The settings: rows of name and value.</summary>
public class SettingsAdminAppService : SiteAppService, ISettingsAdminAppService, ITransientDependency
{
    public SettingsAdminAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    public async Task<List<SettingOutput>> GetListAsync()
    {
        // The database sorts the rows by name before Mapster maps each one to a SettingOutput.
        return (await DbContext.Settings.OrderBy(x => x.Name).ToListAsync().ConfigureAwait(false)).Adapt<List<SettingOutput>>();
    }

    public async Task UpdateAsync(UpdateSettingRequest input)
    {
        foreach (var setting in input.Settings)
        {
            var row = await DbContext.Settings.FirstOrDefaultAsync(x => x.Name == setting.Name).ConfigureAwait(false);
            if (row == null)
            {
                DbContext.Settings.Add(setting.Adapt<Settings>());
            }
            else
            {
                row.Value = setting.Value;
            }
        }

        // There is one save after the loop, so every change in the request is stored in a single
        // SaveChangesAsync. An empty Settings list stores nothing.
        await DbContext.SaveChangesAsync().ConfigureAwait(false);
    }
}
