// Written for the build: the business object was missing from the first commit. MV_STOCK_DETAIL_DALC
// reads it through DALCBase's GoodMapper (column ID_GOODS -> field idGoods); CustomExporter writes it.
using System;
using ralraRex.MetaData.Core;

namespace ralraRex.Export.PharmReferenceExport.BusinessObjects
{
    /// <summary>
    /// Остаток товара по партии на складе (MV_EGK_STOCK_DETAIL)
    /// </summary>
    [Serializable]
    public class MV_STOCK_DETAIL
    {
        private long idLot;
        private long idGoods;
        private long idStore;
        private decimal lotPriceVat;
        private decimal priceProducer;
        private decimal remains;

        [TableKeyField()]
        public long ID_LOT
        {
            get { return idLot; }
            set { idLot = value; }
        }

        [TableField()]
        public long ID_GOODS
        {
            get { return idGoods; }
            set { idGoods = value; }
        }

        [TableField()]
        public long ID_STORE
        {
            get { return idStore; }
            set { idStore = value; }
        }

        [TableField()]
        public decimal LOT_PRICE_VAT
        {
            get { return lotPriceVat; }
            set { lotPriceVat = value; }
        }

        [TableField()]
        public decimal PRICE_PRODUCER
        {
            get { return priceProducer; }
            set { priceProducer = value; }
        }

        [TableField()]
        public decimal REMAINS
        {
            get { return remains; }
            set { remains = value; }
        }
    }
}
