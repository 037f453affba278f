using System;

namespace ralraRex.ARMUtils
{
    /// <summary>
    /// Печать чека отменена: кассир отказался в запросе перед печатью или обработчик события
    /// печати чека отменил её. Программа только записывает её в журнал.
    /// </summary>
    public class ChequePrintCancelException : Exception
    {
        public ChequePrintCancelException()
            : base("Печать чека отменена")
        {
        }

        /// <param name="byEvent">true — отмена из обработчика события печати чека (программа
        /// обрабатывает обе отмены одинаково).</param>
        public ChequePrintCancelException(string message, bool byEvent)
            : base(string.IsNullOrEmpty(message) ? "Печать чека отменена" : message)
        {
        }
    }
}
