/*
 * Tag DTOs. The admin create, update, row and page shapes share Name, Sort and an optional
 * ChannelId by inheritance. The public page request differs in that it requires a ChannelId.
 */
using System;

namespace QuaviNia.XTime.Site.Common.Admin.Dtos
{
    public class TagsCreateDto
    {
        public Guid? ChannelId { get; set; }

        public string Name { get; set; }

        public int Sort { get; set; }
    }

    public class TagsUpdateDto : TagsCreateDto
    {
    }

    public class TagsDto : TagsCreateDto
    {
        public Guid Id { get; set; }
    }

    public class TagsPageDto : TagsDto
    {
    }

    public class TagsCreateResponseDto : TagsDto
    {
    }

    public class TagsUpdateResponseDto : TagsDto
    {
    }

    public class TagsPageRequestDto : PageRequestDto
    {
        public string Name { get; set; }

        /// <summary>
        /// When this is null the admin filter ignores the channel. When it is set, only that
        /// channel's tags match.
        /// </summary>
        public Guid? ChannelId { get; set; }
    }
}

namespace QuaviNia.XTime.Site.Common.Public.Dtos
{
    public class ChannelTagsPageDto : Admin.Dtos.TagsDto
    {
    }

    public class ChannelTagsPageRequestDto : PageRequestDto
    {
        public Guid ChannelId { get; set; }
    }
}
