// Stand-in for MugenInjection's IBindingContext: what a ToMethod factory is handed.
using System;

namespace MugenInjection.Interface
{
    public interface IBindingContext
    {
        IInjector Injector { get; }

        Type Service { get; }
    }
}
