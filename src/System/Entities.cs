/*
 * A stored setting: a value kept under a name.
 */
using System;

namespace QuaviNia.XTime.Site.System;

public class Settings
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public string Value { get; set; }
}
