using System.Collections.Generic;

namespace QuaviNia.XTime.System.Admin.Dtos;

public class SettingOutput
{
    public string Name { get; set; }

    public string Value { get; set; }
}

/// <summary>The settings to change, by name; a name not kept yet is added.</summary>
public class UpdateSettingRequest
{
    public List<SettingOutput> Settings { get; set; } = new();
}
