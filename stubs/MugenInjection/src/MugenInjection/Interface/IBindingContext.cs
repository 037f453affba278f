// Stand-in for MugenInjection's IBindingContext: what a ToMethod factory is handed.
namespace MugenInjection.Interface
{
    public interface IBindingContext
    {
        IInjector Injector { get; }
    }
}
