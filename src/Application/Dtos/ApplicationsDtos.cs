/*
 * Application shapes: each derives from ApplicationsCreateDto (Name, Code), ApplicationsDto adds
 * Id, and the page request adds an optional Name substring filter.
 */
using System;

namespace QuaviNia.XTime.Site.Application.Admin.Dtos;

public class ApplicationsCreateDto
{
    public string Name { get; set; }

    public string Code { get; set; }
}

public class ApplicationsUpdateDto : ApplicationsCreateDto
{
}

public class ApplicationsDto : ApplicationsCreateDto
{
    public Guid Id { get; set; }
}

public class ApplicationsPageResponseDto : ApplicationsDto
{
}

public class ApplicationsCreateResponseDto : ApplicationsDto
{
}

public class ApplicationsUpdateResponseDto : ApplicationsDto
{
}

public class ApplicationsPageRequestDto : PageRequestDto
{
    public string Name { get; set; }
}
