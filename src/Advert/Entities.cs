/*
 * Advert storage rows. Each Adverts row points at its AdvertSpaces row through AdvertSpaceId, with
 * no navigation property, so services join by that Id.
 */
using System;

namespace QuaviNia.XTime.Site.Advert;

public class AdvertSpaces
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public string Code { get; set; }

    public int Sort { get; set; }
}

public class Adverts
{
    public Guid Id { get; set; }

    public Guid AdvertSpaceId { get; set; }

    public string Title { get; set; }

    public string Image { get; set; }

    public string Link { get; set; }

    public int Sort { get; set; }
}
