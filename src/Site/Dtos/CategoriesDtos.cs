/*
 * Request and response shapes for categories. They share ParentId, Name and Sort by inheritance,
 * so Mapster maps them to and from Categories by name. The public types subclass the admin ones
 * without adding members.
 */
using System;

namespace QuaviNia.XTime.Site.Site.Admin.Dtos
{
    public class CategoriesCreateDto
    {
        /// <summary>
        /// Copied as is onto the entity on insert and update; a null here stores a null ParentId.
        /// </summary>
        public Guid? ParentId { get; set; }

        public string Name { get; set; }

        public int Sort { get; set; }
    }

    public class CategoriesUpdateDto : CategoriesCreateDto
    {
    }

    public class CategoriesDto : CategoriesCreateDto
    {
        public Guid Id { get; set; }
    }

    public class CategoriesPageDto : CategoriesDto
    {
    }

    public class CategoriesCreateResponseDto : CategoriesDto
    {
    }

    public class CategoriesUpdateResponseDto : CategoriesDto
    {
    }

    /// <summary>Name keyword; ParentId, when given, keeps the children of that category.</summary>
    public class CategoriesPageRequestDto : PageRequestDto
    {
        public string Name { get; set; }

        public Guid? ParentId { get; set; }
    }
}

namespace QuaviNia.XTime.Site.Site.Public.Dtos
{
    public class CategoriesDto : Admin.Dtos.CategoriesDto
    {
    }

    public class CategoriesPageDto : Admin.Dtos.CategoriesDto
    {
    }

    public class CategoriesPageRequestDto : Admin.Dtos.CategoriesPageRequestDto
    {
    }
}
