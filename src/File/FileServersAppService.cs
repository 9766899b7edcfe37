/*
 * Exposes upload-token creation for the IFileServersAppService contract by reusing the admin
 * service it derives from. The inherited NewKey turns the request into a key, and
 * CreateUploadTokenAsync builds the token as the response DTO type.
 */
using System.Threading.Tasks;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.File.Admin;
using QuaviNia.XTime.Site.File.App.Dtos;

namespace QuaviNia.XTime.Site.File.App;

public interface IFileServersAppService
{
    Task<FileServersUploadTokenResponseDto> GetUploadTokenAsync(FileServersUploadTokenRequestDto input);
}

/// <summary>Upload tokens for any signed-in user, made as the admin side makes them.</summary>
public class FileServersAppService : FileServersAdminAppService, IFileServersAppService
{
    public FileServersAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    public Task<FileServersUploadTokenResponseDto> GetUploadTokenAsync(FileServersUploadTokenRequestDto input)
    {
        return CreateUploadTokenAsync<FileServersUploadTokenResponseDto>(NewKey(input));
    }
}
