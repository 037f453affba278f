using System;

namespace ralraRex.ARMCasher.Loyalty.PCX
{
    /// <summary>
    /// Отказ процессинга программы лояльности в операции по чеку: касса пишет его в журнал и
    /// продолжает с остальными программами.
    /// </summary>
    public class PCXInternalException : Exception
    {
        public PCXInternalException(string message) : base(message)
        {
        }

        public PCXInternalException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
