using System;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Ошибка терминала, после которой можно повторить операцию или выбрать другой вид оплаты.
    /// </summary>
    public class NotCriticalCardException : Exception
    {
        public NotCriticalCardException(string message)
            : base(message)
        {
        }

        public NotCriticalCardException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
