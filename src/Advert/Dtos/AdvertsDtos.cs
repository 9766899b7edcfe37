/*
 * Advert shapes: AdvertsUpdateDto (Title, Image, Link, Sort) is the root, AdvertsCreateDto adds
 * AdvertSpaceId, and AdvertsDto adds the Id that every response type carries.
 */
using System;

namespace QuaviNia.XTime.Site.Advert.Admin.Dtos;

public class AdvertsUpdateDto
{
    public string Title { get; set; }

    public string Image { get; set; }

    public string Link { get; set; }

    public int Sort { get; set; }
}

public class AdvertsCreateDto : AdvertsUpdateDto
{
    public Guid AdvertSpaceId { get; set; }
}

public class AdvertsDto : AdvertsCreateDto
{
    public Guid Id { get; set; }
}

public class AdvertsPageDto : AdvertsDto
{
}

public class AdvertsCreateResponseDto : AdvertsDto
{
}

public class AdvertsUpdateResponseDto : AdvertsDto
{
}

/// <summary>The adverts of one space.</summary>
public class AdvertPageAdminRequest : PageRequestDto
{
    /// <summary>
    /// Matched exactly against Adverts.AdvertSpaceId when paging.
    /// </summary>
    public Guid AdvertSpaceId { get; set; }
}
