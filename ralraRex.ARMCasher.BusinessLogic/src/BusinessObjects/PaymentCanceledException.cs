/*
 * Exception type for a canceled payment, so callers can catch this case apart from other failures.
 * It carries nothing beyond the message and an optional inner exception.
 */
using System;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Оплата отменена покупателем или кассиром.
    /// </summary>
    public class PaymentCanceledException : Exception
    {
        public PaymentCanceledException(string message)
            : base(message)
        {
        }

        public PaymentCanceledException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
