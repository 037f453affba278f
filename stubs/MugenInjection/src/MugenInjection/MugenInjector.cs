// Stand-in for MugenInjection's MugenInjector, handing on to Autofac: the bindings of the modules it is
// given are registered in one Autofac container, and services are resolved from it (bound classes are
// built through the constructor with the most parameters Autofac can resolve).
using Autofac;
using MugenInjection.Core;
using MugenInjection.Interface;

namespace MugenInjection
{
    public class MugenInjector : IInjector
    {
        private readonly IComponentContext _context;

        public MugenInjector(DefaultInjectorSetting setting, params InjectorModule[] modules)
        {
            var builder = new ContainerBuilder();
            foreach (var module in modules)
                module.Load(builder);
            _context = builder.Build();
        }

        internal MugenInjector(IComponentContext context)
        {
            _context = context;
        }

        public T Get<T>()
        {
            return _context.Resolve<T>();
        }
    }
}
