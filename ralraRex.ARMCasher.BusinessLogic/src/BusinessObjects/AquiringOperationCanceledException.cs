using System;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Операция эквайринга отменена (кассиром, покупателем или терминалом): оплата не проведена.
    /// </summary>
    public class AquiringOperationCanceledException : Exception
    {
        public AquiringOperationCanceledException(string message)
            : base(message)
        {
        }

        public AquiringOperationCanceledException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
