/*
 * Adapts a typed Execute to the untyped ICommand: ParameterType reports TRequest, and the explicit
 * implementation casts the parameter to it.
 */
using System;

namespace ralraRex.Kiz.Extensions.Commands
{
    /// <summary>
    /// Команда с типизированными параметром и результатом.
    /// </summary>
    public abstract class RemoteCommand<TRequest, TResponse> : ICommand
    {
        public Type ParameterType
        {
            get { return typeof(TRequest); }
        }

        object ICommand.Execute(object parameter)
        {
            // A parameter of another type throws InvalidCastException, and null throws when
            // TRequest is a value type.
            return Execute((TRequest)parameter);
        }

        public abstract TResponse Execute(TRequest request);
    }
}
