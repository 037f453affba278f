using System.ComponentModel;
using ralraRex.LabelPrinting.BusinessObjects;

namespace ralraRex.LabelPrinting.Client
{
    /// <summary>
    /// The previous price of one goods as the user edits it before printing; starts from the
    /// row's OLD_PRICE.
    /// </summary>
    public class GardeliaLabelPrintOldPrice
    {
        public GardeliaLabelPrintOldPrice(LABEL_PRINT_ITEM item)
        {
            IdGoods = item.ID_GOODS;
            GoodsName = item.GOODS_NAME;
            OldPrice = item.OLD_PRICE;
        }

        [Browsable(false)]
        public long IdGoods { get; private set; }

        [DisplayName("Товар")]
        public string GoodsName { get; private set; }

        [DisplayName("Предыдущая цена")]
        public decimal OldPrice { get; set; }
    }
}
