/*
 * Version shapes. In the admin namespace each class derives from
 * ApplicationClientVersionsCreateDto, with ApplicationClientVersionsDto adding Id. The public
 * ApplicationClientVersionsDto is an empty subclass of the admin one, and the public select
 * request carries only the client Id.
 */
using System;

namespace QuaviNia.XTime.Site.Application.Admin.Dtos
{
    public class ApplicationClientVersionsCreateDto
    {
        public Guid ApplicationClientId { get; set; }

        /// <summary>
        /// Version is a plain string and plays no part in ordering; VersionCode does.
        /// </summary>
        public string Version { get; set; }

        /// <summary>Orders the versions: the highest is the newest.</summary>
        public int VersionCode { get; set; }

        public string DownloadUrl { get; set; }

        public string Description { get; set; }
    }

    public class ApplicationClientVersionsUpdateDto : ApplicationClientVersionsCreateDto
    {
    }

    public class ApplicationClientVersionsDto : ApplicationClientVersionsCreateDto
    {
        public Guid Id { get; set; }
    }

    public class ApplicationClientVersionsPageResponseDto : ApplicationClientVersionsDto
    {
    }

    public class ApplicationClientVersionsCreateResponseDto : ApplicationClientVersionsDto
    {
    }

    public class ApplicationClientVersionsUpdateResponseDto : ApplicationClientVersionsDto
    {
    }

    public class ApplicationClientVersionsPageRequestDto : PageRequestDto
    {
        /// <summary>
        /// Nullable so a page request can leave the client open and list the versions of all
        /// clients.
        /// </summary>
        public Guid? ApplicationClientId { get; set; }
    }
}

namespace QuaviNia.XTime.Site.Application.Public.Dtos
{
    public class ApplicationClientVersionsDto : Admin.Dtos.ApplicationClientVersionsDto
    {
    }

    public class ApplicationClientVersionsSelectRequestDto
    {
        public Guid ApplicationClientId { get; set; }
    }
}
