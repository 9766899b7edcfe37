/*
 * Request and response shapes for brands. Each admin type inherits Name, Logo and Sort from
 * BrandsCreateDto, so Mapster copies them to and from Brands by name. The public types subclass
 * the admin ones without adding members.
 */
using System;

namespace QuaviNia.XTime.Site.Site.Admin.Dtos
{
    public class BrandsCreateDto
    {
        public string Name { get; set; }

        public string Logo { get; set; }

        public int Sort { get; set; }
    }

    public class BrandsUpdateDto : BrandsCreateDto
    {
    }

    public class BrandsDto : BrandsCreateDto
    {
        public Guid Id { get; set; }
    }

    public class BrandsPageDto : BrandsDto
    {
    }

    public class BrandsCreateResponseDto : BrandsDto
    {
    }

    public class BrandsUpdateResponseDto : BrandsDto
    {
    }

    public class BrandsPageRequestDto : PageRequestDto
    {
        public string Name { get; set; }
    }
}

namespace QuaviNia.XTime.Site.Site.Public.Dtos
{
    public class BrandsDto : Admin.Dtos.BrandsDto
    {
    }

    public class BrandsPageDto : Admin.Dtos.BrandsDto
    {
    }

    public class BrandsPageRequestDto : Admin.Dtos.BrandsPageRequestDto
    {
    }
}
