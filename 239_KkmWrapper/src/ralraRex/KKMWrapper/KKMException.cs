/*
 * Exception type for KKM errors; both constructors only pass their arguments on to Exception.
 */
using System;

namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Ошибка фискального регистратора.
    /// </summary>
    public class KKMException : Exception
    {
        public KKMException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Keeps the cause as InnerException.
        /// </summary>
        public KKMException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
