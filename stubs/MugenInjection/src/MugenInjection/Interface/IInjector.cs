// Stand-in for MugenInjection's IInjector: the container the callers resolve from (handed on to Autofac).
namespace MugenInjection.Interface
{
    public interface IInjector
    {
        T Get<T>();
    }
}
