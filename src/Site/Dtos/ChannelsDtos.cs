/*
 * Request and response shapes for channels, sharing SiteId, Name, Code and Sort by inheritance for
 * Mapster mapping to and from Channels. ChannelsDeleteResponseDto is what the admin delete
 * returns, and only ChannelsDto has a public counterpart.
 */
using System;

namespace QuaviNia.XTime.Site.Site.Admin.Dtos
{
    public class ChannelsCreateDto
    {
        public Guid? SiteId { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public int Sort { get; set; }
    }

    public class ChannelsUpdateDto : ChannelsCreateDto
    {
    }

    public class ChannelsDto : ChannelsCreateDto
    {
        public Guid Id { get; set; }
    }

    public class ChannelsPageDto : ChannelsDto
    {
    }

    public class ChannelsCreateResponseDto : ChannelsDto
    {
    }

    public class ChannelsUpdateResponseDto : ChannelsDto
    {
    }

    /// <summary>The deleted channel.</summary>
    public class ChannelsDeleteResponseDto : ChannelsDto
    {
    }

    public class ChannelsPageRequestDto : PageRequestDto
    {
        public string Name { get; set; }

        /// <summary>
        /// A null SiteId leaves channels of every site in the page.
        /// </summary>
        public Guid? SiteId { get; set; }
    }
}

namespace QuaviNia.XTime.Site.Site.Public.Dtos
{
    public class ChannelsDto : Admin.Dtos.ChannelsDto
    {
    }
}
