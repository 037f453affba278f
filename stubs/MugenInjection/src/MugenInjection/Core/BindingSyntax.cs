// Stand-in for MugenInjection's fluent binding syntax: To, ToMethod, the scope and the key of one binding.
using System;
using MugenInjection.Interface;

namespace MugenInjection.Core
{
    public class BindingSyntax<T>
    {
        private readonly Binding _binding;

        internal BindingSyntax(Binding binding)
        {
            _binding = binding;
        }

        public BindingSyntax<T> To<TTo>() where TTo : T
        {
            _binding.Factory = context => ((MugenInjector)context.Injector).Create(typeof(TTo));
            return this;
        }

        public BindingSyntax<T> ToMethod<TTo>(Func<IBindingContext, TTo> method) where TTo : T
        {
            _binding.Factory = context => method(context);
            return this;
        }

        public BindingSyntax<T> InTransientScope()
        {
            _binding.Singleton = false;
            return this;
        }

        public BindingSyntax<T> InSingletonScope()
        {
            _binding.Singleton = true;
            return this;
        }

        public BindingSyntax<T> KeyedBinding(object key)
        {
            _binding.Key = key;
            return this;
        }
    }
}
