/*
 * Contract for marking a folder path as excluded from backups, or as included again.
 */
namespace QuasaDex.Misc.Core.Backup
{
    public interface INMBackupService
    {
        void SetSkipBackupAttribute(string path, bool skipBackup);
    }
}
