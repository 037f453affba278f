// Stand-in for MugenInjection's IInjector: the container the callers resolve from.
using System;

namespace MugenInjection.Interface
{
    public interface IInjector
    {
        T Get<T>();

        object Get(Type service);
    }
}
