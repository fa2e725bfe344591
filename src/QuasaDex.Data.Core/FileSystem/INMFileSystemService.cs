/*
 * Contract for reading a file's last write time and its size in bytes.
 */
using System;

namespace QuasaDex.Data.Core.FileSystem
{
	public interface INMFileSystemService
    {
        DateTime GetLastWriteTime(string filePath);
        long GetFileSizeInBytes(string filePath);
    }
}
