/*
 * Holds one stock-remainder record: a store, a goods item, a scaling ratio and a decimal quantity.
 * It moves that record between a DataRow and XML. Both directions use the same four column names,
 * ID_STORE, ID_GOODS, ID_SCALING_RATIO and REMAINS, so a row read here can be written back under
 * the same names.
 */
namespace ralraRex.Server.Core
{
    using System.Data;
    using System.Xml;

    using ralraRex.Common;

    public class STORE_REMAINS
    {
        private long id_store;
        private long id_goods;
        private long id_scaling_ratio;
        private decimal remains;

        public STORE_REMAINS()
        {
        }

        /// <summary>
        /// Reads the four columns by name through DalcUtils, so the row must carry all four of
        /// them.
        /// </summary>
        public STORE_REMAINS(DataRow row)
        {
            this.ID_STORE = DalcUtils.GetLong(row, "ID_STORE");
            this.ID_GOODS = DalcUtils.GetLong(row, "ID_GOODS");
            this.ID_SCALING_RATIO = DalcUtils.GetLong(row, "ID_SCALING_RATIO");
            this.REMAINS = DalcUtils.GetDecimal(row, "REMAINS");
        }

        /// <summary>
        /// Fills the row the caller passes in, which must already have the four columns. It returns
        /// that same row, so the call can be chained.
        /// </summary>
        public DataRow ToDataRow(DataRow row)
        {
            row["ID_STORE"] = ID_STORE;
            row["ID_GOODS"] = ID_GOODS;
            row["ID_SCALING_RATIO"] = ID_SCALING_RATIO;
            row["REMAINS"] = REMAINS;
            return row;
        }


        /// <summary>
        /// Appends four child nodes under root, in the same order as the properties.
        /// </summary>
        public void ToXml(XmlDocument doc, XmlNode root)
        {
            DalcUtils.AddNode(doc, root, "ID_STORE", ID_STORE);
            DalcUtils.AddNode(doc, root, "ID_GOODS", ID_GOODS);
            DalcUtils.AddNode(doc, root, "ID_SCALING_RATIO", ID_SCALING_RATIO);
            DalcUtils.AddNode(doc, root, "REMAINS", REMAINS);
        }

        public long ID_STORE
        {
            get { return id_store; }
            set { id_store = value; }
        }

        public long ID_GOODS
        {
            get { return id_goods; }
            set { id_goods = value; }
        }

        public long ID_SCALING_RATIO
        {
            get { return id_scaling_ratio; }
            set { id_scaling_ratio = value; }
        }

        public decimal REMAINS
        {
            get { return remains; }
            set { remains = value; }
        }
    }
}
