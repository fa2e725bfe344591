/*
 * Reports a file's last write time, in UTC rather than local time, and its length in bytes,
 * straight from System.IO.
 */
using System;
using System.IO;
using QuasaDex.Data.Core.FileSystem;

namespace QuasaDex.Data.Desktop.FileSystem
{
    public class NMFileSystemService : INMFileSystemService
    {
        public DateTime GetLastWriteTime(string filePath)
        {
            return File.GetLastWriteTimeUtc(filePath);
        }

        public long GetFileSizeInBytes(string filePath)
        {
            return new FileInfo(filePath).Length;
        }
    }
}
