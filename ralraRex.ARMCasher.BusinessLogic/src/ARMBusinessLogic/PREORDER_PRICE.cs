using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Цена предзаказа товара, которого нет на остатках: цена с НДС, ставка налога, ожидаемая дата
    /// поставки.
    /// </summary>
    public class PREORDER_PRICE
    {
        public long ID_GOODS { get; set; }

        public Guid ID_GOODS_GLOBAL { get; set; }

        public string CODE { get; set; }

        public string NAME { get; set; }

        public decimal RETAIL_PRICE_WITH_NDS { get; set; }

        public decimal TAX_RATE { get; set; }

        public DateTime? EXPECTED_DELIVERY_DATE { get; set; }

        /// <summary>Описание товара (подсказка в окне подбора).</summary>
        public string DESCRIPTION { get; set; }
    }
}
