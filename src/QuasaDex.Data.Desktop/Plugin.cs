using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using QuasaDex.Data.Core.DataContainer;

namespace QuasaDex.Data.Desktop
{
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            Mvx.RegisterSingleton<INMDataContainerService>(new NMDataContainerService());
        }
    }
}
