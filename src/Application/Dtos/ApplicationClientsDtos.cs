/*
 * Client shapes: the admin classes all grow from ApplicationClientsCreateDto (ApplicationId, Name,
 * Code), ApplicationClientsDto adds Id, and the public ApplicationClientsDto is an empty subclass
 * of the admin one.
 */
using System;

namespace QuaviNia.XTime.Site.Application.Admin.Dtos
{
    public class ApplicationClientsCreateDto
    {
        public Guid ApplicationId { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }
    }

    public class ApplicationClientsUpdateDto : ApplicationClientsCreateDto
    {
    }

    public class ApplicationClientsDto : ApplicationClientsCreateDto
    {
        public Guid Id { get; set; }
    }

    public class ApplicationClientsPageResponseDto : ApplicationClientsDto
    {
    }

    public class ApplicationClientsCreateResponseDto : ApplicationClientsDto
    {
    }

    public class ApplicationClientsUpdateResponseDto : ApplicationClientsDto
    {
    }

    public class ApplicationClientsPageRequestDto : PageRequestDto
    {
        /// <summary>
        /// Both filters are optional; a null ApplicationId and an empty Name leave the page
        /// unfiltered.
        /// </summary>
        public Guid? ApplicationId { get; set; }

        public string Name { get; set; }
    }
}

namespace QuaviNia.XTime.Site.Application.Public.Dtos
{
    public class ApplicationClientsDto : Admin.Dtos.ApplicationClientsDto
    {
    }
}
