using System;
using ralraRex.Loyalty;

namespace ralraRex.ARMCasher.Loyalty
{
    /// <summary>
    /// Сумму скидки программы лояльности LoyaltyType не удалось разнести по позициям чека.
    /// </summary>
    public class InvalidLoyaltySumException : Exception
    {
        public InvalidLoyaltySumException(LoyaltyType loyaltyType, string message, Exception innerException)
            : base(message, innerException)
        {
            LoyaltyType = loyaltyType;
        }

        public LoyaltyType LoyaltyType { get; private set; }
    }
}
