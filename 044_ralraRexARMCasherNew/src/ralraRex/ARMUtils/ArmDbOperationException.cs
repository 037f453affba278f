using System;

namespace ralraRex.ARMUtils
{
    /// <summary>
    /// Ошибка работы с БД кассы; программа показывает её и блокирует АРМ.
    /// </summary>
    public class ArmDbOperationException : Exception
    {
        public ArmDbOperationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
