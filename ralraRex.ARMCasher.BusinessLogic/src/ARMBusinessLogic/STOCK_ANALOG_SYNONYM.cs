using System;
using ralraRex.ARMBusinessLogic.Interfaces;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Аналог или синоним товара на остатках (REC_TYPE: "A" — аналог, "S" — синоним, "Z" — замена по
    /// рекомендации).
    /// </summary>
    public class STOCK_ANALOG_SYNONYM : IGoodsInfo
    {
        public long ID_GOODS { get; set; }

        public Guid ID_GOODS_GLOBAL { get; set; }

        public Guid ID_LOT_GLOBAL { get; set; }

        public string REC_TYPE { get; set; }

        public string GOODS_NAME { get; set; }

        public decimal LOT_PRICE_VAT { get; set; }

        public decimal ACCESSIBLE { get; set; }

        public bool IsMarketingEventOfTypeGoodsDay { get; set; }

        public bool IsMarketingEventOfTypeSaleQuantity { get; set; }

        public bool IS_GARRONEX_MARKETING_EVENT_GOODS { get; set; }

        public bool IS_MY_HEALTH_ONLY { get; set; }
    }
}
