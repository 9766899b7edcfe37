/*
 * Navigation shapes for three audiences. The admin root is NavigationsUpdateDto with Name, Url and
 * Sort; NavigationsCreateDto adds SiteId and ParentId, and NavigationsDto adds Id. The host and
 * public namespaces declare empty subclasses of the admin types, so all three carry the same
 * fields.
 */
using System;

namespace QuaviNia.XTime.Site.Application.Admin.Dtos
{
    /// <summary>
    /// Carries no ParentId or SiteId; moving a navigation uses NavigationsUpdateParentIdRequestDto
    /// instead.
    /// </summary>
    public class NavigationsUpdateDto
    {
        public string Name { get; set; }

        public string Url { get; set; }

        public int Sort { get; set; }
    }

    /// <summary>SiteId is the site the navigation belongs to; the host's own navigations have none.</summary>
    public class NavigationsCreateDto : NavigationsUpdateDto
    {
        public Guid? SiteId { get; set; }

        public Guid? ParentId { get; set; }
    }

    public class NavigationsDto : NavigationsCreateDto
    {
        public Guid Id { get; set; }
    }

    public class NavigationsPageResponseDto : NavigationsDto
    {
    }

    public class NavigationsCreateResponseDto : NavigationsDto
    {
    }

    public class NavigationsUpdateResponseDto : NavigationsDto
    {
    }

    public class NavigationsUpdateParentIdRequestDto
    {
        /// <summary>
        /// Null moves the navigation to the top level.
        /// </summary>
        public Guid? ParentId { get; set; }
    }

    public class NavigationsListRequestDto
    {
        /// <summary>
        /// In the admin service, null lists the navigations of every site; the host service ignores
        /// this value.
        /// </summary>
        public Guid? SiteId { get; set; }
    }

    public class NavigationsPageRequestDto : PageRequestDto
    {
        /// <summary>
        /// All three filters are optional in the admin service, while the public service always
        /// matches SiteId, null meaning the host's own.
        /// </summary>
        public Guid? SiteId { get; set; }

        public Guid? ParentId { get; set; }

        public string Name { get; set; }
    }
}

namespace QuaviNia.XTime.Site.Application.Host.Dtos
{
    public class NavigationsDto : Admin.Dtos.NavigationsDto
    {
    }

    public class NavigationsPageResponseDto : Admin.Dtos.NavigationsDto
    {
    }

    public class NavigationsCreateDto : Admin.Dtos.NavigationsCreateDto
    {
    }

    public class NavigationsCreateResponseDto : Admin.Dtos.NavigationsDto
    {
    }

    public class NavigationsUpdateDto : Admin.Dtos.NavigationsUpdateDto
    {
    }

    public class NavigationsUpdateResponseDto : Admin.Dtos.NavigationsDto
    {
    }

    public class NavigationsUpdateParentIdRequestDto : Admin.Dtos.NavigationsUpdateParentIdRequestDto
    {
    }

    public class NavigationsListRequestDto : Admin.Dtos.NavigationsListRequestDto
    {
    }

    public class NavigationsPageRequestDto : Admin.Dtos.NavigationsPageRequestDto
    {
    }
}

namespace QuaviNia.XTime.Site.Application.Public.Dtos
{
    public class NavigationsPageResponseDto : Admin.Dtos.NavigationsDto
    {
    }

    public class NavigationsPageRequestDto : Admin.Dtos.NavigationsPageRequestDto
    {
    }
}
