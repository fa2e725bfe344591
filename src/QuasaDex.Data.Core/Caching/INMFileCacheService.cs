/*
 * Contract for a size-limited cache that maps string keys to stored file paths, with background
 * trim and clear operations.
 */
using System.Threading.Tasks;

namespace QuasaDex.Data.Core.Caching
{
	public interface INMFileCacheService
    {
        float MaxCacheSizeInMegabytes { get; set; }

        string PutObject(string key, string originalFilePath);
        bool TryGetObject(string key, out string filePath);
        bool TryRemoveObject(string key);

        Task TrimAsync();
        Task ClearAsync();
    }
}
