/*
 * Request and response shapes for advert spaces. In the admin namespace every class derives from
 * AdvertSpacesCreateDto (Name, Code, Sort), with AdvertSpacesDto adding Id. The public namespace
 * adds lookups by Id or by Code, and a response that extends AdvertSpacesDto with the space's
 * adverts.
 */
using System;
using System.Collections.Generic;

namespace QuaviNia.XTime.Site.Advert.Admin.Dtos
{
    public class AdvertSpacesCreateDto
    {
        public string Name { get; set; }

        public string Code { get; set; }

        public int Sort { get; set; }
    }

    public class AdvertSpacesUpdateDto : AdvertSpacesCreateDto
    {
    }

    public class AdvertSpacesDto : AdvertSpacesCreateDto
    {
        public Guid Id { get; set; }
    }

    public class AdvertSpacesPageDto : AdvertSpacesDto
    {
    }

    public class AdvertSpacesCreateResponseDto : AdvertSpacesDto
    {
    }

    public class AdvertSpacesUpdateResponseDto : AdvertSpacesDto
    {
    }

    /// <summary>The deleted space.</summary>
    public class AdvertSpacesDeleteResponseDto : AdvertSpacesDto
    {
    }

    /// <summary>
    /// Name is an optional contains-filter, applied in AdvertSpacesAdminAppService.Filter.
    /// </summary>
    public class AdvertSpacePageRequestDto : PageRequestDto
    {
        public string Name { get; set; }
    }
}

namespace QuaviNia.XTime.Site.Advert.Public.Dtos
{
    public class AdvertSpaceAdvertsRequestDto
    {
        public Guid Id { get; set; }
    }

    public class AdvertSpaceCodeAdvertsRequestDto
    {
        public string Code { get; set; }
    }

    /// <summary>A space with its adverts in sort order.</summary>
    public class AdvertSpaceAdvertsResponseDto : Admin.Dtos.AdvertSpacesDto
    {
        /// <summary>
        /// Filled by a separate query after the space itself is mapped.
        /// </summary>
        public List<Admin.Dtos.AdvertsDto> Adverts { get; set; }
    }
}
