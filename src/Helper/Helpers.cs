/*
 * Small shared building blocks. ResponseData wraps a result with a numeric status and a message,
 * and PageRequestDto turns a 1-based page into a skip count for the paging helpers. JsonHelper
 * serializes with web defaults, and RedisDistributedExtension stores strings in Redis over one
 * lazily opened connection.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using StackExchange.Redis;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime
{
    /// <summary>The answer envelope; Status 10000000 is success.</summary>
    public class ResponseData<T>
    {
        public const int SuccessStatus = 10000000;

        public const int FailStatus = 20000000;

        public int Status { get; set; }

        public string Message { get; set; }

        public T Data { get; set; }

        public static ResponseData<T> Success(T data) => new() { Status = SuccessStatus, Message = "success", Data = data };

        /// <summary>
        /// Fail sets Status to FailStatus and leaves Data at the default of T, such as null for a
        /// reference type.
        /// </summary>
        public static ResponseData<T> Fail(string message) => new() { Status = FailStatus, Message = message };
    }

    /// <summary>Paging request: PageIndex counts from 1.</summary>
    public class PageRequestDto
    {
        public int PageIndex { get; set; } = 1;

        public int PageSize { get; set; } = 10;

        public string Sorting { get; set; }

        /// <summary>
        /// Pages count from 1, and any value below 1 is treated as 1. For example, PageIndex 3 with
        /// PageSize 10 skips 20 rows, and PageIndex 0 skips 0. PageSize is used unchecked.
        /// </summary>
        public int GetSkipCount() => (Math.Max(PageIndex, 1) - 1) * PageSize;
    }
}

namespace QuaviNia.XTime.Helper
{
    public static class JsonHelper
    {
        /// <summary>
        /// Web defaults write camelCase property names and match property names case-insensitively
        /// on input.
        /// </summary>
        private static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web);

        public static string Serialize(object value) => JsonSerializer.Serialize(value, Options);

        public static T Deserialize<T>(string json) => JsonSerializer.Deserialize<T>(json, Options);
    }
}

namespace QuaviNia.XTime.Caching.Extension
{
    public interface IRedisDistributedExtension
    {
        Task<string> GetStringAsync(string key);

        Task SetStringAsync(string key, string value, TimeSpan? expiry = null);

        Task RemoveAsync(string key);
    }

    /// <summary>Redis over StackExchange.Redis; the server comes from Redis:Configuration.</summary>
    public class RedisDistributedExtension : IRedisDistributedExtension, ISingletonDependency
    {
        private readonly Lazy<ConnectionMultiplexer> _connection;

        public RedisDistributedExtension(IConfiguration configuration)
        {
            // The connection opens on the first use of Database, not in the constructor. The
            // service is a singleton, so all callers share that connection. Without
            // Redis:Configuration it connects to localhost:6379.
            _connection = new Lazy<ConnectionMultiplexer>(() => ConnectionMultiplexer.Connect(configuration["Redis:Configuration"] ?? "localhost:6379"));
        }

        private IDatabase Database => _connection.Value.GetDatabase();

        /// <summary>
        /// A missing or expired key converts to a null string.
        /// </summary>
        public async Task<string> GetStringAsync(string key) => await Database.StringGetAsync(key).ConfigureAwait(false);

        public async Task SetStringAsync(string key, string value, TimeSpan? expiry = null)
        {
            // Without an expiry, the default Expiration is passed, so no time span is set on the
            // key.
            await Database.StringSetAsync(key, value, expiry.HasValue ? new Expiration(expiry.Value) : default).ConfigureAwait(false);
        }

        public async Task RemoveAsync(string key) => await Database.KeyDeleteAsync(key).ConfigureAwait(false);
    }
}
