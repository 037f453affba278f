using System;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Партия товара (для журнала и документов): товар и цена продажи.
    /// </summary>
    public class LOT
    {
        public Guid ID_LOT_GLOBAL { get; set; }

        public long ID_GOODS { get; set; }

        public string GOODS_NAME { get; set; }

        public decimal PRICE_SAL { get; set; }
    }
}
