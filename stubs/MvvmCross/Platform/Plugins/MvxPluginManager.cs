// Stand-in for MvvmCross, which is not served here: loads the assembly named
// T's namespace plus the platform postfix and calls Load() on its Plugin class.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MvvmCross.Platform.Plugins
{
    public class MvxPluginManager : IMvxPluginManager
    {
        private readonly string _platformPostfix;
        private readonly HashSet<Type> _loaded = new HashSet<Type>();

        public MvxPluginManager(string platformPostfix)
        {
            _platformPostfix = platformPostfix;
        }

        public void EnsurePlatformAdaptionLoaded<T>() where T : IMvxPluginLoader
        {
            if (_loaded.Contains(typeof(T)))
            {
                return;
            }

            var name = typeof(T).Namespace + _platformPostfix;
            var assembly = Assembly.Load(new AssemblyName(name));
            var plugin = (IMvxPlugin)Activator.CreateInstance(assembly.GetType(name + ".Plugin", true));
            plugin.Load();
            _loaded.Add(typeof(T));
        }
    }
}
