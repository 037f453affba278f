// Stand-in for MugenInjection's MugenInjector: a container that holds the bindings of the modules it is
// given and resolves services from them, building bound classes through their constructors.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MugenInjection.Core;
using MugenInjection.Interface;

namespace MugenInjection
{
    public class MugenInjector : IInjector
    {
        private readonly List<Binding> _bindings = new List<Binding>();

        public MugenInjector(IInjectorSetting setting, params InjectorModule[] modules)
        {
            Setting = setting;
            foreach (var module in modules)
                module.Load(this);
        }

        public IInjectorSetting Setting { get; private set; }

        internal BindingSyntax<T> Bind<T>()
        {
            var binding = new Binding(this, typeof(T));
            lock (_bindings)
                _bindings.Add(binding);
            return new BindingSyntax<T>(binding);
        }

        public T Get<T>()
        {
            return (T)Get(typeof(T));
        }

        public object Get(Type service)
        {
            Binding binding;
            lock (_bindings)
                // The last unkeyed binding wins; keyed bindings answer only to their key.
                binding = _bindings.LastOrDefault(b => b.Service == service && b.Key == null);
            if (binding != null)
                return binding.Resolve();
            if (service.IsClass && !service.IsAbstract)
                return Create(service);
            throw new InvalidOperationException(string.Format("No binding for the service {0}.", service));
        }

        internal object Create(Type type)
        {
            // The public constructor with the most parameters is taken; each parameter is resolved.
            ConstructorInfo constructor = type.GetConstructors()
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault();
            if (constructor == null)
                throw new InvalidOperationException(string.Format("{0} has no public constructor.", type));
            object[] args = constructor.GetParameters().Select(p => Get(p.ParameterType)).ToArray();
            return constructor.Invoke(args);
        }
    }
}
