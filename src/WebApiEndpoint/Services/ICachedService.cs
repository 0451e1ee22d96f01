/*
 * Contract for an asynchronous key-based store of typed values, with each entry's lifetime given
 * in seconds.
 */
using System.Threading.Tasks;

namespace Torvovex.Utilities.PaymentWidget.Services
{
    public interface ICachedService
    {
        Task SetAsync<T>(string key, T data, int cacheSeconds);
        Task<T> GetAsync<T>(string key);
        Task RemoveAsync(string key);
    }
}
