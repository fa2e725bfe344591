/*
 * Exercises the file cache service: storing, finding and removing one file, trimming by size and
 * age, and clearing the cache after a trim that fails.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using MvvmCross.Platform;
using MvvmCross.Plugins.File;
using QuasaDex.Data.Core.Caching;
using Xunit;

namespace QuasaDex.Data.Tests
{
    public class FileCacheTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own temporary folder.
        /// </summary>
        private readonly string _folder = PluginHost.Load();
        private readonly INMFileCacheService _cache = Mvx.Resolve<INMFileCacheService>();

        private string Put(string key, int size, int daysOld)
        {
            var file = Path.Combine(_folder, key);
            File.WriteAllBytes(file, new byte[size]);
            var path = _cache.PutObject(key, file);
            // This back-dates the cached copy, not the source file, so trimming sees its age. The
            // returned path is relative to the store folder.
            File.SetLastWriteTimeUtc(Path.Combine(_folder, path), DateTime.UtcNow.AddDays(-daysOld));
            return path;
        }

        [Fact]
        public void PutsFindsAndRemovesAFile()
        {
            var path = Put("a.txt", 10, 0);
            string found;

            // The cached file keeps the key's extension and sits under a cache folder.
            Assert.Equal("cache/91067235.txt", path);
            Assert.True(_cache.TryGetObject("a.txt", out found));
            Assert.Equal(path, found);
            // Putting a file also tags the cache folder so that backups skip it.
            Assert.StartsWith("Signature: 8a477f597d28d172789f06886806bc55", File.ReadAllText(Path.Combine(_folder, "cache/CACHEDIR.TAG")));
            Assert.True(_cache.TryRemoveObject("a.txt"));
            Assert.False(_cache.TryGetObject("a.txt", out found));
            Assert.False(_cache.TryRemoveObject("a.txt"));
        }

        [Fact]
        public async Task TrimKeepsTheNewestWithinHalfTheMaximum()
        {
            for (var day = 1; day <= 6; day++)
            {
                Put("file" + day, 200, day);
            }

            // 0.01 MB is far above the 1200 bytes of six 200-byte files, so nothing is trimmed and
            // the folder keeps the six files plus CACHEDIR.TAG.
            _cache.MaxCacheSizeInMegabytes = 0.01f;
            await _cache.TrimAsync();
            Assert.Equal(7, Directory.GetFiles(Path.Combine(_folder, "cache")).Length);

            // 0.001 MB is about 1000 bytes, and half of that is about 500. The two newest files,
            // file1 and file2 at one and two days old, fit in 400 bytes; adding a third would make
            // 600.
            _cache.MaxCacheSizeInMegabytes = 0.001f;
            await _cache.TrimAsync();
            string found;
            Assert.True(_cache.TryGetObject("file1", out found));
            Assert.True(_cache.TryGetObject("file2", out found));
            Assert.False(_cache.TryGetObject("file3", out found));
            Assert.False(_cache.TryGetObject("file6", out found));
        }

        [Fact]
        public async Task ClearEmptiesTheCacheEvenAfterAFailedTrim()
        {
            Put("a.txt", 10, 0);
            // With null file-system and backup services TrimAsync throws, yet ClearAsync must
            // still remove the whole cache folder.
            var cache = new NMFileCacheService(Mvx.Resolve<IMvxFileStore>(), null, null);

            await Assert.ThrowsAsync<NullReferenceException>(cache.TrimAsync);
            await cache.ClearAsync();

            Assert.False(Directory.Exists(Path.Combine(_folder, "cache")));
        }
    }
}
