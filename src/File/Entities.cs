/*
 * Settings for one object-store bucket: the bucket name, the address files are served from, and
 * the key pair that signs upload tokens.
 */
using System;

namespace QuaviNia.XTime.Site.File;

public class FileServers
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public string Bucket { get; set; }

    public string Domain { get; set; }

    public string AccessKey { get; set; }

    public string SecretKey { get; set; }

    /// <summary>The one server that uploads go to.</summary>
    public bool IsUsing { get; set; }
}
