using ralraRex.Loyalty;

namespace ralraRex.ARMCasher.Loyalty
{
    /// <summary>
    /// Карта собственной программы лояльности сети, предъявленная к чеку.
    /// </summary>
    public class LoyaltyDomestic : LoyaltyCard
    {
        public LoyaltyDomestic()
        {
            LoyaltyType = ralraRex.Loyalty.LoyaltyType.Domestic;
        }
    }
}
