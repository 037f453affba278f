using ralraRex.Loyalty;

namespace ralraRex.ARMCasher.Loyalty
{
    /// <summary>
    /// Вид строки скидки (DISCOUNT_VALUE_INFO.TYPE, DISCOUNT2_MAKE_ITEM.TYPE), которой программа
    /// лояльности даёт свою скидку на позиции чека.
    /// </summary>
    public static class LoyaltyHelper
    {
        /// <summary>Вид скидки программы; null — программа не даёт скидки своего вида.</summary>
        public static string GetDiscountType(LoyaltyType loyaltyType)
        {
            switch (loyaltyType)
            {
                case LoyaltyType.Sber:
                    return "SBER";
                case LoyaltyType.RapidSoft:
                    return "RAPID";
                case LoyaltyType.Svyazny:
                    return "SVYAZ";
                case LoyaltyType.Wallet:
                    return "PH_WL";
                case LoyaltyType.Domestic:
                    return "LP_DOMESTIC";
                case LoyaltyType.GMCard:
                    return "LP_GM";
                case LoyaltyType.Splay:
                    return "LP_SPLAY";
                default:
                    return null;
            }
        }
    }
}
