/*
 * Defines an exception for cheque printing failures, carrying a message and the exception that
 * caused it.
 */
using System;

namespace ralraRex.ARMCasherNew
{
    public class ChequePrintException : Exception
    {
        public ChequePrintException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
