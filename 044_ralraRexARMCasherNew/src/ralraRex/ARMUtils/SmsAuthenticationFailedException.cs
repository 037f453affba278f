using System;

namespace ralraRex.ARMUtils
{
    /// <summary>
    /// Подтверждение кодом из SMS не пройдено. Программа только записывает её в журнал.
    /// </summary>
    public class SmsAuthenticationFailedException : Exception
    {
        public SmsAuthenticationFailedException(string message)
            : base(message)
        {
        }
    }
}
