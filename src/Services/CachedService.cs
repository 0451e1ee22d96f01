/*
 * Stores and reads typed values in the distributed cache by serializing them to JSON strings with
 * Newtonsoft.Json. Entries expire a fixed number of seconds after being written, and a missing key
 * reads back as the type's default.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Distributed;
using Newtonsoft.Json;

namespace Torvovex.Utilities.PaymentWidget.Services
{
    public class CachedService : ICachedService
    {
        private readonly IDistributedCache _cache;

        public CachedService(IDistributedCache cache)
        {
            _cache = cache;
        }

        public Task SetAsync<T>(string key, T data, int cacheSeconds)
        {
            return _cache.SetStringAsync(key, JsonConvert.SerializeObject(data), new DistributedCacheEntryOptions
            {
                AbsoluteExpirationRelativeToNow = TimeSpan.FromSeconds(cacheSeconds)
            });
        }

        public async Task<T> GetAsync<T>(string key)
        {
            var value = await _cache.GetStringAsync(key).ConfigureAwait(false);

            // For example, a missing key with T = int returns 0 rather than throwing.
            return value == null ? default : JsonConvert.DeserializeObject<T>(value);
        }

        public Task RemoveAsync(string key)
        {
            return _cache.RemoveAsync(key);
        }
    }
}
