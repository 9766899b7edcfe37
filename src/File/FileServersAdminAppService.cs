/*
 * Manages file servers through CrudAppService and issues upload tokens for the server whose
 * IsUsing is set. Both token calls reduce to a storage key: GetUploadTokenAsync builds one under
 * today's date, and GetUploadSpecifyPathTokenAsync takes the caller's path. CreateUploadTokenAsync
 * then signs the key using the server found by FindCurrentUsingAsync, which GetCurrentUsingAsync
 * also returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Mapster;
using Microsoft.EntityFrameworkCore;
using QuaviNia.XTime.Helper;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.File.Admin.Dtos;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.File.Admin;

public interface IFileServersAdminAppService
{
    Task<FileServersDto> GetAsync(Guid id);

    Task<FileServersUploadTokenResponseDto> GetUploadTokenAsync(FileServersUploadTokenRequestDto input);

    Task<FileServersUploadTokenResponseDto> GetUploadSpecifyPathTokenAsync(FileServersUploadSpecifyPathTokenRequestDto input);

    Task<FileServersCreateResponseDto> InsertAsync(FileServersCreateDto input);

    Task<FileServersUpdateResponseDto> UpdateAsync(Guid id, FileServersUpdateDto input);

    Task DeleteAsync(Guid id);

    Task<PagedResultDto<FileServersPageDto>> GetPageAsync(FileServersPageRequestDto input);

    Task<FileServersDto> GetCurrentUsingAsync();
}

/// <summary>
/// File servers (object store buckets) and upload tokens for the one in use: a token is the
/// server's access key, the HMAC-SHA1 of the encoded upload policy (bucket:key and deadline) made
/// with its secret key, and that encoded policy, as the object store checks it.
/// </summary>
public class FileServersAdminAppService
    : CrudAppService<FileServers, FileServersDto, FileServersPageDto, FileServersPageRequestDto, FileServersCreateDto, FileServersCreateResponseDto, FileServersUpdateDto, FileServersUpdateResponseDto>,
        IFileServersAdminAppService, ITransientDependency
{
    /// <summary>
    /// Tokens lapse one hour after issue, and the response's Deadline carries the exact second.
    /// </summary>
    public static readonly TimeSpan UploadTokenLifetime = TimeSpan.FromHours(1);

    public FileServersAdminAppService(SiteDbContext dbContext)
        : base(dbContext)
    {
    }

    protected override string DefaultSorting => "Name";

    protected override IQueryable<FileServers> Filter(IQueryable<FileServers> query, FileServersPageRequestDto input)
    {
        return query.WhereIf(!string.IsNullOrEmpty(input.Name), x => x.Name.Contains(input.Name));
    }

    public async Task<FileServersDto> GetCurrentUsingAsync()
    {
        return (await FindCurrentUsingAsync().ConfigureAwait(false)).Adapt<FileServersDto>();
    }

    public Task<FileServersUploadTokenResponseDto> GetUploadTokenAsync(FileServersUploadTokenRequestDto input)
    {
        return CreateUploadTokenAsync<FileServersUploadTokenResponseDto>(NewKey(input));
    }

    public Task<FileServersUploadTokenResponseDto> GetUploadSpecifyPathTokenAsync(FileServersUploadSpecifyPathTokenRequestDto input)
    {
        // A leading slash is removed, so "/a/b.png" and "a/b.png" give the same key. A null, empty
        // or slash-only path is refused.
        var key = input.Path?.TrimStart('/');
        if (string.IsNullOrEmpty(key))
        {
            throw new UserFriendlyException("上传路径不能为空");
        }

        return CreateUploadTokenAsync<FileServersUploadTokenResponseDto>(key);
    }

    protected static string NewKey(FileServersUploadTokenRequestDto input)
    {
        // The key is the local date as yyyyMMdd, a slash, a dashless Guid of 32 hex digits, and
        // the file's extension with its dot and case kept. A null name, or one with no extension,
        // produces a key with no extension.
        return $"{DateTime.Now:yyyyMMdd}/{Guid.NewGuid():N}{Path.GetExtension(input.FileName)}";
    }

    protected async Task<TResponse> CreateUploadTokenAsync<TResponse>(string key)
        where TResponse : FileServersUploadTokenResponseDto, new()
    {
        var server = await FindCurrentUsingAsync().ConfigureAwait(false);
        // Unix seconds from the UTC clock; for example, a token issued at second 1000 gets
        // deadline 4600.
        var deadline = DateTimeOffset.UtcNow.Add(UploadTokenLifetime).ToUnixTimeSeconds();
        // The policy JSON has a scope of "bucket:key" and the deadline. Its UTF-8 bytes are
        // encoded as URL-safe Base64.
        var policy = UrlSafeBase64(Encoding.UTF8.GetBytes(JsonHelper.Serialize(new { scope = server.Bucket + ":" + key, deadline })));
        // The HMAC key is the UTF-8 bytes of SecretKey. The 20-byte digest becomes 28 URL-safe
        // Base64 characters.
        var sign = UrlSafeBase64(HMACSHA1.HashData(Encoding.UTF8.GetBytes(server.SecretKey), Encoding.UTF8.GetBytes(policy)));
        return new TResponse { Token = $"{server.AccessKey}:{sign}:{policy}", Key = key, Domain = server.Domain, Deadline = deadline };
    }

    private async Task<FileServers> FindCurrentUsingAsync()
    {
        // Takes the first server with IsUsing set. When there is none, every token call and
        // GetCurrentUsingAsync throws a user-facing error before any signing.
        return await DbContext.FileServers.FirstOrDefaultAsync(x => x.IsUsing).ConfigureAwait(false)
               ?? throw new UserFriendlyException("没有在用的文件服务器");
    }

    /// <summary>
    /// Swaps + and / for - and _ but keeps the = padding, so the output is the same length as plain
    /// Base64.
    /// </summary>
    private static string UrlSafeBase64(byte[] bytes) => Convert.ToBase64String(bytes).Replace('+', '-').Replace('/', '_');
}
