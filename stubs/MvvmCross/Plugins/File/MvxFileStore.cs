// Stand-in for MvvmCross, which is not served here: a file store on System.IO
// that resolves every path against its base folder (a full path stays as it is).
using System.Collections.Generic;
using System.IO;

namespace MvvmCross.Plugins.File
{
    public class MvxFileStore : IMvxFileStore
    {
        private readonly string _basePath;

        public MvxFileStore(string basePath)
        {
            _basePath = basePath;
        }

        public string NativePath(string path)
        {
            return Path.Combine(_basePath, path);
        }

        public bool Exists(string path)
        {
            return System.IO.File.Exists(NativePath(path));
        }

        public bool FolderExists(string folderPath)
        {
            return Directory.Exists(NativePath(folderPath));
        }

        public void EnsureFolderExists(string folderPath)
        {
            Directory.CreateDirectory(NativePath(folderPath));
        }

        public IEnumerable<string> GetFilesIn(string folderPath)
        {
            return Directory.GetFiles(NativePath(folderPath));
        }

        public bool TryMove(string from, string to, bool overwrite)
        {
            var source = NativePath(from);
            var target = NativePath(to);

            if (!System.IO.File.Exists(source) || (System.IO.File.Exists(target) && !overwrite))
            {
                return false;
            }

            System.IO.File.Delete(target);
            System.IO.File.Move(source, target);
            return true;
        }

        public void DeleteFile(string filePath)
        {
            System.IO.File.Delete(NativePath(filePath));
        }

        public void DeleteFolder(string folderPath, bool recursive)
        {
            Directory.Delete(NativePath(folderPath), recursive);
        }
    }
}
