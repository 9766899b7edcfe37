using System;

namespace QuaviNia.XTime.Site.Application.Public.Dtos;

public class ApplicationClientAgreementsDto
{
    public Guid Id { get; set; }

    public Guid ApplicationClientId { get; set; }

    public string Code { get; set; }

    public string Title { get; set; }

    public string Content { get; set; }
}

/// <summary>The agreement of a client by its code, such as its privacy policy.</summary>
public class ApplicationClientAgreementsGetRequestDto
{
    public Guid ApplicationClientId { get; set; }

    public string Code { get; set; }
}
