using System;
using ralraRex.Loyalty;

namespace ralraRex.ARMCasher.Loyalty
{
    /// <summary>
    /// Ошибка программы лояльности LoyaltyProgram (списание, начисление баллов); ответ сервиса
    /// программы — во внутреннем исключении.
    /// </summary>
    public class LoyaltyException : Exception
    {
        public LoyaltyException(ILoyaltyProgram loyaltyProgram, string message, Exception innerException)
            : base(message, innerException)
        {
            LoyaltyProgram = loyaltyProgram;
        }

        public ILoyaltyProgram LoyaltyProgram { get; private set; }
    }
}
