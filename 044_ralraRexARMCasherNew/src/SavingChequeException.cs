using System;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Чек не удалось сохранить в базе кассы при печати; как и ошибку печати, её разбирает
    /// презентер продажи (повторить или отменить чек).
    /// </summary>
    public class SavingChequeException : Exception
    {
        public SavingChequeException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
