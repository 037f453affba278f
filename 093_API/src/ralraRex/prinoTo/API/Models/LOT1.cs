using System;

namespace ralraRex.prinoTo.API.Models
{
    /// <summary>
    /// Партия (таблица LOT) в выгрузке для кассы: поля, по которым касса продает
    /// </summary>
    public class LOT1
    {
        public Guid ID_LOT_GLOBAL { get; set; }

        public Guid ID_STORE_GLOBAL { get; set; }

        public Guid ID_GOODS_GLOBAL { get; set; }

        public Guid? ID_SERIES_GLOBAL { get; set; }

        public Guid ID_SCALING_RATIO_GLOBAL { get; set; }

        public int VAT_SAL { get; set; }

        public double PRICE_SAL { get; set; }

        public string INTERNAL_BARCODE { get; set; }

        public string LOT_NAME { get; set; }
    }
}
