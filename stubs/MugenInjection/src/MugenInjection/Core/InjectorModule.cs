// Stand-in for MugenInjection's InjectorModule: a set of bindings that Load() declares with Bind<T>();
// they are registered in Autofac's ContainerBuilder once Load() has set them up.
using System;
using System.Collections.Generic;
using Autofac;

namespace MugenInjection.Core
{
    public abstract class InjectorModule
    {
        private readonly List<Action<ContainerBuilder>> _bindings = new List<Action<ContainerBuilder>>();

        public abstract void Load();

        internal void Load(ContainerBuilder builder)
        {
            Load();
            foreach (var binding in _bindings)
                binding(builder);
            _bindings.Clear();
        }

        protected BindingSyntax<T> Bind<T>()
        {
            var syntax = new BindingSyntax<T>();
            _bindings.Add(syntax.Register);
            return syntax;
        }
    }
}
