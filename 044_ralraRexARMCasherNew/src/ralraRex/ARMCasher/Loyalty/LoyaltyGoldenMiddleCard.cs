using ralraRex.Loyalty;

namespace ralraRex.ARMCasher.Loyalty
{
    /// <summary>
    /// Карта программы лояльности «Золотая середина», предъявленная к чеку.
    /// </summary>
    public class LoyaltyGoldenMiddleCard : LoyaltyCard
    {
        public LoyaltyGoldenMiddleCard()
        {
            LoyaltyType = ralraRex.Loyalty.LoyaltyType.GoldenMiddle;
        }
    }
}
