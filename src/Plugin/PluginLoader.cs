/*
 * Singleton MvvmCross plugin loader: EnsureLoaded resolves the plugin manager from Mvx and asks it
 * to load the platform adaptation for PluginLoader.
 */
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace QuasaDex.Data
{
	public class PluginLoader 
		: IMvxPluginLoader
	{
		#region Singleton
		
		public static readonly PluginLoader Instance = new PluginLoader();
		
		#endregion

		public void EnsureLoaded()
		{
			var manager = Mvx.Resolve<IMvxPluginManager>();
            manager.EnsurePlatformAdaptionLoaded<PluginLoader>();
		}
	}
}
