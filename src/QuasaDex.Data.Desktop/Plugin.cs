/*
 * Builds the desktop data services when Load is called and registers each one as a singleton under
 * its interface in the Mvx registry.
 */
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.File;
using QuasaDex.Data.Core.Caching;
using QuasaDex.Data.Core.DataContainer;
using QuasaDex.Data.Core.FileSystem;
using QuasaDex.Data.Core.UserPreferences;
using QuasaDex.Data.Desktop.Backup;
using QuasaDex.Data.Desktop.FileSystem;
using QuasaDex.Data.Desktop.UserPreferences;
using QuasaDex.Misc.Core.Backup;

namespace QuasaDex.Data.Desktop
{
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            // The host must register IMvxFileStore before this runs, because both the cache and
            // the preferences services are built on it.
            var fileStore = Mvx.Resolve<IMvxFileStore>();
            // These two instances are registered on their own and also passed to the cache
            // service, so both routes reach the same objects.
            var fileSystemService = new NMFileSystemService();
            var backupService = new NMBackupService();

            Mvx.RegisterSingleton<INMDataContainerService>(new NMDataContainerService());
            Mvx.RegisterSingleton<INMFileSystemService>(fileSystemService);
            Mvx.RegisterSingleton<INMBackupService>(backupService);
            Mvx.RegisterSingleton<INMFileCacheService>(new NMFileCacheService(fileStore, fileSystemService, backupService));
            Mvx.RegisterSingleton<INMUserPreferencesService>(new NMUserPreferencesService(fileStore));
        }
    }
}
