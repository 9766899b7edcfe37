/*
 * Admin DTOs for third-party app credentials. Every row and response shape inherits all four
 * fields, AppId and AppSecret included, from the create DTO.
 */
using System;

namespace QuaviNia.XTime.Site.Common.Admin.Dtos;

public class ThirdPartyAppConfigsCreateDto
{
    public string Name { get; set; }

    /// <summary>The kind of app, such as WeChatMiniProgram.</summary>
    public string AppType { get; set; }

    public string AppId { get; set; }

    public string AppSecret { get; set; }
}

public class ThirdPartyAppConfigsUpdateDto : ThirdPartyAppConfigsCreateDto
{
}

public class ThirdPartyAppConfigsDto : ThirdPartyAppConfigsCreateDto
{
    public Guid Id { get; set; }
}

public class ThirdPartyAppConfigsPageResponseDto : ThirdPartyAppConfigsDto
{
}

public class ThirdPartyAppConfigsCreateResponseDto : ThirdPartyAppConfigsDto
{
}

public class ThirdPartyAppConfigsPageRequestDto : PageRequestDto
{
    public string Name { get; set; }

    /// <summary>
    /// Matched exactly, unlike Name, which is a substring match. Each is skipped when null or
    /// empty.
    /// </summary>
    public string AppType { get; set; }
}
