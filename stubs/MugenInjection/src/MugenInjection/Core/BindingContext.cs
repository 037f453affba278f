// Part of the MugenInjection stand-in: the context a ToMethod factory is handed, resolving through the
// Autofac context of the resolve under way.
using MugenInjection.Interface;

namespace MugenInjection.Core
{
    internal class BindingContext : IBindingContext
    {
        public BindingContext(IInjector injector)
        {
            Injector = injector;
        }

        public IInjector Injector { get; private set; }
    }
}
