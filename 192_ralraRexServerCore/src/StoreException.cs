/*
 * Declares a store exception type deriving from BusinessLogicException and a subtype of it; both
 * constructors only forward the message and inner exception to the base.
 */
using System;
using ralraRex.Common.Exceptions;

namespace ralraRex.Server.Core
{
    public class StoreBusinessLogicException : BusinessLogicException
    {
        public StoreBusinessLogicException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// A catch for this type must come before one for StoreBusinessLogicException, which would
    /// otherwise catch it first.
    /// </summary>
    public class PeriodClosedException : StoreBusinessLogicException
    {

        public PeriodClosedException(string message, Exception inner)
            : base(message, inner)
        {

        }
    }
}
