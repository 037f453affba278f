using System;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Операция по карте отклонена: превышен лимит или карта не принимается.
    /// </summary>
    public class CardLimiteException : Exception
    {
        public CardLimiteException(string message)
            : base(message)
        {
        }
    }
}
