using System;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Оплата чека, в котором нет ни одной позиции: печатать нечего.
    /// </summary>
    public class EmptyChequeException : Exception
    {
        public EmptyChequeException()
            : base("Чек не содержит ни одной позиции")
        {
        }
    }
}
