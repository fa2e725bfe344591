/*
 * Registers a file store on the current directory and a ".Desktop" plugin manager, calls the
 * plug-in loader, then caches each argument file under its bare file name and prints the path the
 * cache returns.
 */
using System;
using System.IO;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.File;
using QuasaDex.Data.Core.Caching;

namespace QuasaDex.Data.Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Mvx.RegisterSingleton<IMvxFileStore>(new MvxFileStore(Directory.GetCurrentDirectory()));
            Mvx.RegisterSingleton<IMvxPluginManager>(new MvxPluginManager(".Desktop"));
            PluginLoader.Instance.EnsureLoaded();
            Console.WriteLine("QuasaDex.Data loaded");

            var cache = Mvx.Resolve<INMFileCacheService>();
            foreach (var file in args)
            {
                Console.WriteLine(file + " -> " + cache.PutObject(Path.GetFileName(file), file));
            }
        }
    }
}
