/*
 * Keeps files in a "cache" folder of the MvvmCross file store, naming each file by a hash of its
 * key. PutObject moves a file in, and TryGetObject and TryRemoveObject find it again by working
 * out the same path. Working out a path also creates the folder and marks it to skip backup.
 * TrimAsync and ClearAsync run on a background task held in one lock-guarded field, so only one of
 * them runs at a time. A call made while either is running gets the running task back, even if it
 * is the other operation.
 */
using System;
using MvvmCross.Platform;
using QuasaDex.Data.Core.FileSystem;
using MvvmCross.Plugins.File;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using QuasaDex.Misc.Core.Backup;

namespace QuasaDex.Data.Core.Caching
{
	public class NMFileCacheService : INMFileCacheService
    {
        private const float DefaultMaxCacheSizeInMegabytes = 20f;
        private const string CacheDirectory = "cache";

        private IMvxFileStore _fileStore;
        private INMFileSystemService _fileHelperService;
        private INMBackupService _backupService;
        /// <summary>
        /// The one background trim or clear task in flight, shared by both operations; null when
        /// idle.
        /// </summary>
        private Task _currentFilesystemTask = null;
        private readonly object _currentFilesystemTaskLock = new object();

        public NMFileCacheService(IMvxFileStore fileStore, INMFileSystemService fileHelperService, INMBackupService backupService)
        {
            _fileStore = fileStore;
            _fileHelperService = fileHelperService;
            _backupService = backupService;
            MaxCacheSizeInMegabytes = DefaultMaxCacheSizeInMegabytes;
        }

        public float MaxCacheSizeInMegabytes { get; set; }

        /// <summary>
        /// Example: the default of 20 MB gives 20 * 1024 * 1024 = 20,971,520 bytes.
        /// </summary>
        private float MaxCacheSizeInBytes
        {
            get
            {
                return MaxCacheSizeInMegabytes * 1024f * 1024f;
            }
        }

        public string PutObject(string key, string originalFilePath)
        {
            var file = UrlToDocumentsRelativePath(GetFileUrlForKey(key));

            // The move overwrites any file already cached under the same key; if it fails, the
            // caller gets back the original path, where the file still is.
            if (_fileStore.TryMove(originalFilePath, file, true))
            {
                return file;
            }

            return originalFilePath;
        }

        public bool TryGetObject(string key, out string filePath)
        {
            var fileUrl = GetFileUrlForKey(key);
            var file = UrlToDocumentsRelativePath(fileUrl);

            // Only checks that the file exists; reading does not touch the file, so trimming still
            // goes by the file's last write time.
            if (_fileStore.Exists(file))
            {
                filePath = file;
                return true;
            }

            filePath = null;
            return false;
        }
           
        public bool TryRemoveObject(string key)
        {
            var fileUrl = GetFileUrlForKey(key);
            var file = UrlToDocumentsRelativePath(fileUrl);

            if (_fileStore.Exists(file))
            {
                _fileStore.DeleteFile(file);
                return true;
            }

            return false;
        }
      
        private Uri GetFileUrlForKey(string key)
        {
            // Hashes the key by folding each char into an int (sum * 31 + c), which wraps on
            // overflow in the default unchecked context and can go negative. Example: "ab" gives
            // 97, then 97 * 31 + 98 = 3105, so "cache/3105". Distinct keys with equal hashes map
            // to the same file.
            string hash = (CacheDirectory + "/" + key.Aggregate(0, (sum, c) => sum * 31 + c));

            // Keeps everything from the last dot on as the file ending, e.g. key "img.png" gives
            // "cache/3105.png"-style names ending in ".png".
            if (key.IndexOf(".") != -1)
            {
                var ending = key.Substring(key.LastIndexOf("."));
                hash += ending;
            }

            var cachedFilePath = _fileStore.NativePath(hash);
            var cachedFileDirectory = System.IO.Path.GetDirectoryName(cachedFilePath);

            // Runs on every put, get and remove, so the folder is recreated after ClearAsync
            // deletes it.
            _fileStore.EnsureFolderExists(cachedFileDirectory);
            _backupService.SetSkipBackupAttribute(cachedFileDirectory, true);
            return new Uri(cachedFilePath);
        }

		/// <summary>
		/// Turns the absolute file URL back into a path relative to the store root, which is the
		/// form the file store methods take, e.g. "cache/3105.png".
		/// </summary>
		private string UrlToDocumentsRelativePath(Uri url)
        {
			//Find Documents folder
			var docsPath = _fileStore.NativePath(string.Empty) + "/";

			//unescape and remove
			var absPath = Uri.UnescapeDataString(url.AbsolutePath);
			var docsRelativePath = absPath.Replace(docsPath, string.Empty);

			return docsRelativePath;
        }

        #region TrimAsync/TrimObject implementation
        public Task TrimAsync()
        {
            lock (_currentFilesystemTaskLock)
            {
                if (_currentFilesystemTask != null)
                {
                    return _currentFilesystemTask;
                }

                _currentFilesystemTask = Task.Run(() =>
                {
                    try
                    {
                        // Keys are the Unix seconds of the last write followed by the file name,
                        // so sorting them as strings puts newer files first when the timestamps
                        // have the same number of digits. File names in one folder differ, so keys
                        // do not collide.
                        var orderedFiles = new Dictionary<string, string>();
                        long totalFilesize = 0;

                        if(_fileStore.FolderExists(CacheDirectory))
                        {
                            var files = _fileStore.GetFilesIn(CacheDirectory);

                            foreach (var file in files)
                            {
                                var lastWriteTimeUtc = _fileHelperService.GetLastWriteTime(file);
                                orderedFiles.Add(UnixTimestampFromDateTime(lastWriteTimeUtc).ToString() + System.IO.Path.GetFileName(file), file);
                                totalFilesize += _fileHelperService.GetFileSizeInBytes(file);
                            }

                            // Trimming only starts when the total size is over the limit.
                            if (totalFilesize > this.MaxCacheSizeInBytes)
                            {
                                var keysWithNewestFirst = new List<string>(orderedFiles.Keys);
                                keysWithNewestFirst = keysWithNewestFirst.OrderByDescending(key => key).ToList();

                                // Walks files newest first, adding up their sizes; once the
                                // running total passes half the limit, that file and every older
                                // one are deleted. Example: limit 20 MB with files of 6, 3, 4 and
                                // 5 MB, newest first: the totals are 6, 9, 13 and 18, so the 4 MB
                                // and 5 MB files are deleted and 9 MB is kept.
                                long bytesDeleted = 0;

                                foreach (var key in keysWithNewestFirst)
                                {
                                    string filePath;
                                    if (orderedFiles.TryGetValue(key, out filePath))
                                    {
                                        long fileSizeInBytes = _fileHelperService.GetFileSizeInBytes(filePath);
                                        bytesDeleted += fileSizeInBytes;

                                        if (bytesDeleted > (this.MaxCacheSizeInBytes / 2f))
                                        {
                                            _fileStore.DeleteFile(filePath);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Clears the slot even when the work throws, so the next trim or clear
                        // call can start a new task.
                        lock (_currentFilesystemTaskLock)
                        {
                            _currentFilesystemTask = null;
                        }
                    }
                });

                return _currentFilesystemTask;
            }
        }

        /// <summary>
        /// Subtracts the ticks of 1970-01-01 and divides by ticks per second, dropping the
        /// remainder. Example: 1970-01-01 00:01:30 gives 90.
        /// </summary>
        private long UnixTimestampFromDateTime(System.DateTime date)
        {
            long unixTimestamp = date.Ticks - new DateTime(1970, 1, 1).Ticks;
            unixTimestamp /= TimeSpan.TicksPerSecond;

            return unixTimestamp;
        }
        #endregion

        /// <summary>
        /// Deletes the whole cache folder recursively; if a trim is running, its task is returned
        /// and nothing is cleared by this call.
        /// </summary>
        public Task ClearAsync()
        {
            lock (_currentFilesystemTaskLock)
            {
                if (_currentFilesystemTask != null)
                {
                    return _currentFilesystemTask;
                }

                _currentFilesystemTask = Task.Run(() =>
                {
                    try
                    {
                        if (_fileStore.FolderExists(CacheDirectory))
                        {
                            _fileStore.DeleteFolder(CacheDirectory, recursive: true);
                        }
                    }
                    finally
                    {
                        lock (_currentFilesystemTaskLock)
                        {
                            _currentFilesystemTask = null;
                        }
                    }
                });

                return _currentFilesystemTask;
            }
        }
    }
}
