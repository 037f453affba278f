// Part of the MugenInjection stand-in: one binding of a service, with its factory, scope and key.
using System;
using MugenInjection.Interface;

namespace MugenInjection.Core
{
    internal class Binding : IBindingContext
    {
        private readonly object _lock = new object();
        private bool _created;
        private object _instance;

        public Binding(IInjector injector, Type service)
        {
            Injector = injector;
            Service = service;
        }

        public IInjector Injector { get; private set; }

        public Type Service { get; private set; }

        public Func<IBindingContext, object> Factory { get; set; }

        public bool Singleton { get; set; }

        public object Key { get; set; }

        public object Resolve()
        {
            if (Factory == null)
                throw new InvalidOperationException(string.Format("The binding of {0} has no target.", Service));
            if (!Singleton)
                return Factory(this);
            lock (_lock)
            {
                if (!_created)
                {
                    _instance = Factory(this);
                    _created = true;
                }
                return _instance;
            }
        }
    }
}
