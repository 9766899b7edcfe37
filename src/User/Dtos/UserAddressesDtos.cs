/*
 * Shapes the user address endpoints. The create DTO holds the editable fields, and the update,
 * read, page and response DTOs reuse them, adding only the Id where an existing address is
 * returned.
 */
using System;

namespace QuaviNia.XTime.Site.User.App.Dtos;

public class UserAddressesCreateDto
{
    /// <summary>The receiver's name.</summary>
    public string Name { get; set; }

    public string Phone { get; set; }

    public string Region { get; set; }

    public string Address { get; set; }

    public bool IsDefault { get; set; }
}

public class UserAddressesUpdateDto : UserAddressesCreateDto
{
}

public class UserAddressesDto : UserAddressesCreateDto
{
    public Guid Id { get; set; }
}

public class UserAddressesPageResponseDto : UserAddressesDto
{
}

public class UserAddressesCreateResponseDto : UserAddressesDto
{
}

public class UserAddressesUpdateResponseDto : UserAddressesDto
{
}

public class UserAddressesPageRequestDto : PageRequestDto
{
}
