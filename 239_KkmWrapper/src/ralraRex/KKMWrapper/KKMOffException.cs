using System;

namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Нет связи с фискальным регистратором (выключен или не подключён); программа кассира
    /// завершает работу.
    /// </summary>
    public class KKMOffException : KKMException
    {
        public KKMOffException(string message)
            : base(message)
        {
        }
    }
}
