// Stand-in for MugenInjection's InjectorModule: a set of bindings that Load() declares with Bind<T>().
using System;

namespace MugenInjection.Core
{
    public abstract class InjectorModule
    {
        private MugenInjector _injector;

        public abstract void Load();

        internal void Load(MugenInjector injector)
        {
            _injector = injector;
            Load();
        }

        protected BindingSyntax<T> Bind<T>()
        {
            if (_injector == null)
                throw new InvalidOperationException("The module is not loaded into an injector.");
            return _injector.Bind<T>();
        }
    }
}
