// Stand-in for MvvmCross, which is not served here.
using System.Collections.Generic;

namespace MvvmCross.Plugins.File
{
    public interface IMvxFileStore
    {
        string NativePath(string path);
        bool Exists(string path);
        bool FolderExists(string folderPath);
        void EnsureFolderExists(string folderPath);
        IEnumerable<string> GetFilesIn(string folderPath);
        bool TryMove(string from, string to, bool overwrite);
        void DeleteFile(string filePath);
        void DeleteFolder(string folderPath, bool recursive);
    }
}
