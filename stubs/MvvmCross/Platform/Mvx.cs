// Stand-in for MvvmCross, which is not served here: the IoC registry of singletons.
using System;
using System.Collections.Generic;

namespace MvvmCross.Platform
{
    public static class Mvx
    {
        private static readonly IDictionary<Type, object> _singletons = new Dictionary<Type, object>();

        public static void RegisterSingleton<TInterface>(TInterface instance)
        {
            _singletons[typeof(TInterface)] = instance;
        }

        public static TInterface Resolve<TInterface>()
        {
            // Throws KeyNotFoundException here; MvvmCross throws its own resolve exception.
            return (TInterface)_singletons[typeof(TInterface)];
        }
    }
}
