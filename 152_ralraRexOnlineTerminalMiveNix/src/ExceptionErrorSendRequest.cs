/*
 * Exception type that carries a message alone, or a message plus the inner exception that caused
 * it.
 */
using System;

namespace ralraRex.OnlineTerminal.MiveNix
{
    public class ExceptionErrorSendRequest : Exception
    {
        public ExceptionErrorSendRequest(string message) : base(message)
        { }

        public ExceptionErrorSendRequest(string message, Exception ex) : base(message, ex)
        { }
    }
}
