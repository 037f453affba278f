// Written for the build: the business object was missing from the first commit. MV_STOCK_MASTER_DALC
// reads it through DALCBase's GoodMapper; CustomExporter writes its codes, name and producer.
using System;
using ralraRex.MetaData.Core;

namespace ralraRex.Export.PharmReferenceExport.BusinessObjects
{
    /// <summary>
    /// Товар с кодами ЦОД и ЕГК (MV_EGK_STOCK_MASTER)
    /// </summary>
    [Serializable]
    public class MV_STOCK_MASTER
    {
        private long idGoods;
        private long idCod;
        private long idEgk;
        private string goodsName;
        private string producerName;

        [TableKeyField()]
        public long ID_GOODS
        {
            get { return idGoods; }
            set { idGoods = value; }
        }

        [TableField()]
        public long ID_COD
        {
            get { return idCod; }
            set { idCod = value; }
        }

        [TableField()]
        public long ID_EGK
        {
            get { return idEgk; }
            set { idEgk = value; }
        }

        [TableField()]
        public string GOODS_NAME
        {
            get { return goodsName; }
            set { goodsName = value; }
        }

        [TableField()]
        public string PRODUCER_NAME
        {
            get { return producerName; }
            set { producerName = value; }
        }
    }
}
