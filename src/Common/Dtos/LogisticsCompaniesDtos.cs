/*
 * DTOs for logistics companies. The admin update, row, page and response shapes all inherit Name,
 * Code and Sort from the create DTO, and the row shapes add Id. The public types are empty
 * subclasses, so a field added to the create DTO reaches every one of them.
 */
using System;

namespace QuaviNia.XTime.Site.Common.Admin.Dtos
{
    public class LogisticsCompaniesCreateDto
    {
        public string Name { get; set; }

        public string Code { get; set; }

        public int Sort { get; set; }
    }

    public class LogisticsCompaniesUpdateDto : LogisticsCompaniesCreateDto
    {
    }

    public class LogisticsCompaniesDto : LogisticsCompaniesCreateDto
    {
        public Guid Id { get; set; }
    }

    public class LogisticsCompaniesPageDto : LogisticsCompaniesDto
    {
    }

    public class LogisticsCompaniesCreateResponseDto : LogisticsCompaniesDto
    {
    }

    public class LogisticsCompaniesUpdateResponseDto : LogisticsCompaniesDto
    {
    }

    /// <summary>
    /// Name acts as a substring filter, and the services skip it when it is null or empty.
    /// </summary>
    public class LogisticsCompaniesPageRequestDto : PageRequestDto
    {
        public string Name { get; set; }
    }
}

namespace QuaviNia.XTime.Site.Common.Public.Dtos
{
    public class LogisticsCompaniesPageDto : Admin.Dtos.LogisticsCompaniesDto
    {
    }

    public class LogisticsCompaniesPageRequestDto : Admin.Dtos.LogisticsCompaniesPageRequestDto
    {
    }
}
