// Stand-in for MugenInjection's fluent binding syntax: To, ToMethod, the scope and the key of one binding,
// registered in Autofac: a keyed binding answers only to its key, the last unkeyed binding wins; a transient
// object is the caller's to dispose (Autofac keeps no hold of it).
using System;
using Autofac;
using Autofac.Builder;
using MugenInjection.Interface;

namespace MugenInjection.Core
{
    public class BindingSyntax<T>
    {
        private Type _to;
        private Func<IBindingContext, T> _method;
        private bool _singleton;
        private object _key;

        internal BindingSyntax()
        {
        }

        public BindingSyntax<T> To<TTo>() where TTo : T
        {
            _to = typeof(TTo);
            _method = null;
            return this;
        }

        public BindingSyntax<T> ToMethod<TTo>(Func<IBindingContext, TTo> method) where TTo : T
        {
            _method = context => method(context);
            _to = null;
            return this;
        }

        public BindingSyntax<T> InTransientScope()
        {
            _singleton = false;
            return this;
        }

        public BindingSyntax<T> InSingletonScope()
        {
            _singleton = true;
            return this;
        }

        public BindingSyntax<T> KeyedBinding(object key)
        {
            _key = key;
            return this;
        }

        internal void Register(ContainerBuilder builder)
        {
            if (_method != null)
            {
                var method = _method;
                Register(builder.Register(c => method(new BindingContext(new MugenInjector(c)))));
            }
            else
                Register(builder.RegisterType(_to));
        }

        private void Register<TLimit, TData, TStyle>(IRegistrationBuilder<TLimit, TData, TStyle> registration)
        {
            if (_key != null)
                registration.Keyed<T>(_key);
            else
                registration.As<T>();
            if (_singleton)
                registration.SingleInstance();
            else
                registration.InstancePerDependency().ExternallyOwned();
        }
    }
}
