using System;

namespace QuaviNia.XTime.Site.File.Admin.Dtos
{
    public class FileServersCreateDto
    {
        public string Name { get; set; }

        public string Bucket { get; set; }

        /// <summary>The address that uploaded files are served from.</summary>
        public string Domain { get; set; }

        public string AccessKey { get; set; }

        public string SecretKey { get; set; }

        public bool IsUsing { get; set; }
    }

    public class FileServersUpdateDto : FileServersCreateDto
    {
    }

    public class FileServersDto : FileServersCreateDto
    {
        public Guid Id { get; set; }
    }

    public class FileServersPageDto : FileServersDto
    {
    }

    public class FileServersCreateResponseDto : FileServersDto
    {
    }

    public class FileServersUpdateResponseDto : FileServersDto
    {
    }

    public class FileServersPageRequestDto : PageRequestDto
    {
        public string Name { get; set; }
    }

    /// <summary>The key is made here under the date, keeping the extension of FileName.</summary>
    public class FileServersUploadTokenRequestDto
    {
        public string FileName { get; set; }
    }

    /// <summary>Upload to the given Path, used as the key.</summary>
    public class FileServersUploadSpecifyPathTokenRequestDto
    {
        public string Path { get; set; }
    }

    public class FileServersUploadTokenResponseDto
    {
        public string Token { get; set; }

        public string Key { get; set; }

        public string Domain { get; set; }

        /// <summary>Unix seconds after which the token is refused.</summary>
        public long Deadline { get; set; }
    }
}

namespace QuaviNia.XTime.Site.File.App.Dtos
{
    public class FileServersUploadTokenRequestDto : Admin.Dtos.FileServersUploadTokenRequestDto
    {
    }

    public class FileServersUploadTokenResponseDto : Admin.Dtos.FileServersUploadTokenResponseDto
    {
    }
}
