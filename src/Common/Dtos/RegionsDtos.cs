/*
 * Request and row shapes for listing regions one level at a time. The public types are empty
 * subclasses of the admin ones, so one query helper can serve both services.
 */
using System;

namespace QuaviNia.XTime.Site.Common.Admin.Dtos
{
    /// <summary>The regions under ParentId; the top level when it is not given.</summary>
    public class RegionsListRequestDto
    {
        public Guid? ParentId { get; set; }
    }

    public class RegionsListResponseDto
    {
        public Guid Id { get; set; }

        public Guid? ParentId { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }
    }
}

namespace QuaviNia.XTime.Site.Common.Public.Dtos
{
    public class RegionsListRequestDto : Admin.Dtos.RegionsListRequestDto
    {
    }

    public class RegionsListResponseDto : Admin.Dtos.RegionsListResponseDto
    {
    }
}
