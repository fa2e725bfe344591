using System.IO;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.File;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuasaDex.Data.Tests
{
    // Loads the plug-in as a host does, on a fresh temporary folder unless one is given.
    public static class PluginHost
    {
        /// <summary>
        /// Replaces the static registrations every test uses, which is why test parallelization is
        /// off for the assembly.
        /// </summary>
        public static string Load(string folder = null)
        {
            folder = folder ?? Directory.CreateTempSubdirectory().FullName;
            Mvx.RegisterSingleton<IMvxFileStore>(new MvxFileStore(folder));
            Mvx.RegisterSingleton<IMvxPluginManager>(new MvxPluginManager(".Desktop"));
            PluginLoader.Instance.EnsureLoaded();
            return folder;
        }
    }
}
