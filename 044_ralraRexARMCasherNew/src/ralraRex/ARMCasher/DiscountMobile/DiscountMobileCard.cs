using ralraRex.ARMBusinessLogic;
using ralraRex.Loyalty;

namespace ralraRex.ARMCasher.DiscountMobile
{
    /// <summary>
    /// Карта мобильной программы лояльности (Golden), предъявленная к чеку: сумма скидки
    /// бонусами (SumDiscount, рублей).
    /// </summary>
    public class DiscountMobileCard : DISCOUNT2_CARD_POLICY
    {
        public DiscountMobileCard()
        {
            ClientTypeId = LoyaltyType.Golden.ToInt();
        }

        /// <summary>Вид клиента процессинга (CLIENT_ID_TYPE).</summary>
        public int ClientTypeId { get; set; }

        /// <summary>Сумма скидки бонусами, рублей.</summary>
        public decimal SumDiscount { get; set; }
    }
}
