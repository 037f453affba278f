using System;

namespace ralraRex.Discount2.BusinessObjects
{
    /// <summary>
    /// Дисконтная карта, предъявленная к чеку.
    /// </summary>
    public class DISCOUNT_CARD_ITEM
    {
        public Guid ID_DISCOUNT2_CARD_GLOBAL { get; set; }

        public string BARCODE { get; set; }

        /// <summary>Особая скидка по карте (например, оплата бонусами).</summary>
        public decimal SPECIAL_DISCOUNT { get; set; }

        public DISCOUNT_CARD_ITEM()
        {
        }

        public DISCOUNT_CARD_ITEM(Guid idDiscount2CardGlobal, decimal specialDiscount, string barcode)
        {
            ID_DISCOUNT2_CARD_GLOBAL = idDiscount2CardGlobal;
            SPECIAL_DISCOUNT = specialDiscount;
            BARCODE = barcode;
        }
    }
}
