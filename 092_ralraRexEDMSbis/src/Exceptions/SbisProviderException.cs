/*
 * Declares an Exception subtype whose three constructors pass their arguments unchanged to the
 * matching base Exception constructors.
 */
using System;

namespace ralraRex.EDM.Sbis.Exceptions
{
    public class SbisProviderException : Exception
    {
        public SbisProviderException()
            : base()
        {
        }

        public SbisProviderException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Wraps a lower-level failure, which stays reachable through InnerException.
        /// </summary>
        public SbisProviderException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
