/*
 * Page row and request for payment methods; the request adds no filters of its own.
 */
using System;

namespace QuaviNia.XTime.Site.Application.App.Dtos;

public class PaymentsPageDto
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public string Code { get; set; }

    public int Sort { get; set; }
}

public class PaymentsPageRequestDto : PageRequestDto
{
}
