/*
 * Exception for Ingenico processing failures, thrown by the pinpad when the host response code is
 * empty.
 */
using System;

namespace ralraRex.ARMPinpad.Ingenico
{
    public class IngenicoException : Exception
    {
        public IngenicoException() : base() { }

        public IngenicoException(string message) : base(message) { }
    }
}
