/*
 * Marks a folder for backup exclusion by writing a CACHEDIR.TAG file into it, and unmarks it by
 * deleting that file.
 */
using System.IO;
using QuasaDex.Misc.Core.Backup;

namespace QuasaDex.Data.Desktop.Backup
{
    // Keeps a folder out of backups by the Cache Directory Tagging convention.
    public class NMBackupService : INMBackupService
    {
        private const string TagFileName = "CACHEDIR.TAG";
        /// <summary>
        /// Tools that follow the convention honour the tag only if the file begins with this exact
        /// signature line.
        /// </summary>
        private const string TagSignature = "Signature: 8a477f597d28d172789f06886806bc55";

        public void SetSkipBackupAttribute(string path, bool skipBackup)
        {
            var tagFile = Path.Combine(path, TagFileName);

            if (!skipBackup)
            {
                // File.Delete does not throw when the tag is already absent, so unmarking an
                // untagged folder does nothing.
                File.Delete(tagFile);
            }
            else if (!File.Exists(tagFile))
            {
                // An existing tag is left untouched, so marking the same folder twice writes the
                // file once.
                File.WriteAllText(tagFile, TagSignature);
            }
        }
    }
}
