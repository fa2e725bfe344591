// Stand-in for MvvmCross, which is not served here.
namespace MvvmCross.Platform.Plugins
{
    public interface IMvxPlugin
    {
        void Load();
    }
}
