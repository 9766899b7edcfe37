/*
 * Admin shapes for sites. Every type carries Name, Domain and Sort from SitesCreateDto, the
 * responses add Id, and the page request adds a name filter to the paging fields.
 */
using System;

namespace QuaviNia.XTime.Site.Site.Admin.Dtos;

public class SitesCreateDto
{
    public string Name { get; set; }

    public string Domain { get; set; }

    public int Sort { get; set; }
}

public class SitesUpdateDto : SitesCreateDto
{
}

public class SitesDto : SitesCreateDto
{
    public Guid Id { get; set; }
}

public class SitesPageDto : SitesDto
{
}

public class SitesCreateResponseDto : SitesDto
{
}

public class SitesUpdateResponseDto : SitesDto
{
}

public class SitesPageRequestDto : PageRequestDto
{
    public string Name { get; set; }
}
