using System.Collections.Generic;
using ralraRex.ARMBusinessLogic;
using ralraRex.Discount2.BusinessObjects;

namespace ralraRex.Loyalty
{
    /// <summary>
    /// Карта программы лояльности, предъявленная к чеку: сумма, доступная для скидки (списания),
    /// изменение накопленного баланса и скидки, рассчитанные программой.
    /// </summary>
    public class LoyaltyCard : DISCOUNT2_CARD_POLICY
    {
        private List<DISCOUNT_VALUE_INFO> _extraDiscounts = new List<DISCOUNT_VALUE_INFO>();

        public LoyaltyType LoyaltyType { get; set; }

        /// <summary>Сумма скидки (списания бонусов) по карте.</summary>
        public decimal DiscountSum { get; set; }

        /// <summary>Начислено на карту по чеку (null — неизвестно).</summary>
        public decimal? AcquiredBalanceChange { get; set; }

        /// <summary>Скидки на позиции, рассчитанные программой.</summary>
        public List<DISCOUNT_VALUE_INFO> ExtraDiscounts
        {
            get { return _extraDiscounts; }
            set { _extraDiscounts = value ?? new List<DISCOUNT_VALUE_INFO>(); }
        }
    }
}
