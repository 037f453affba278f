/*
 * One dated point of a goods need graph, holding a period id, a date, a quantity and a remainder.
 * A point can be filled from a SqlDataReader, a DataRow or an XmlNode, copied with Clone, and
 * written to XML under a request calculation item id. The two loaders with an out parameter read
 * the date from a DATEPOINT column and also return ID_REQUEST_CALCULATION_ITEM, which lets the
 * caller attach the point to its owning item. PERIODS.AddGraph merges these points by date, and
 * NeedsGoodsGraphComparator supplies their sort orders.
 */
using System;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.Request.Calculation.BusinessObjects
{
    public class NEED_GOODS_GRAPH : ICloneable
    {
        private DateTime date;
        private int id_period;
        private decimal qty;
        private decimal remain;

        public int ID_PERIOD
        {
            get { return this.id_period; }
            set { this.id_period = value; }
        }
        public DateTime DATE
        {
            get { return date; }
            set { date = value; }
        }
        public decimal QTY
        {
            get { return qty; }
            set { qty = value; }
        }
        public decimal REMAIN
        {
            get { return remain; }
            set { remain = value; }
        }

        /// <summary>
        /// Reads the date from a column named DATE and does not read an item id. This differs from
        /// the overloads below, which read DATEPOINT.
        /// </summary>
        public void FromDataReader(SqlDataReader reader)
        {
            this.id_period = (int)Utils.GetInt( reader["ID_PERIOD"] );
            this.date = (DateTime)Utils.GetDate( reader["DATE"] );
            this.qty = Utils.GetDecimal( reader["QTY"] );
            this.remain = Utils.GetDecimal(reader["REMAIN"]);
        }

        #region ICloneable Members

        /// <summary>
        /// All four fields are value types, so the copy is fully independent of the original.
        /// </summary>
        public object Clone()
        {
            return new NEED_GOODS_GRAPH()
                {
                    id_period = this.id_period,
                    date = this.date,
                    qty = this.qty,
                    remain = this.remain
                    };
        }
        /// <summary>
        /// Reads the tag names that ToXml writes, so a node written by ToXml can be loaded back.
        /// The ID_REQUEST_CALCULATION_ITEM node is not read here.
        /// </summary>
        public void FromXml(XmlNode node)
        {
            this.id_period = (int)Utils.GetInt( node, "ID_PERIOD" );
            this.qty = Utils.GetDecimal( node, "QTY" );
            this.date = Utils.GetDate( node, "DATE" );
            this.remain = Utils.GetDecimal(node, "REMAIN"); 
        }

        /// <summary>
        /// Writes the item id first and then the point's four values. The period id is passed to
        /// AddNode as a long.
        /// </summary>
        public void ToXml
        (
          XmlNode node,
          Guid id_request_calculation_item,
          Guid id_goods
        )
        {
            Utils.AddNode( node, "ID_REQUEST_CALCULATION_ITEM", id_request_calculation_item );
            Utils.AddNode( node, "ID_PERIOD", (long)this.id_period );
            Utils.AddNode( node, "DATE", this.date );
            Utils.AddNode( node, "QTY", this.qty );
            Utils.AddNode( node, "REMAIN", this.remain );
        }

        /// <summary>
        /// The row must have DATEPOINT rather than DATE. The item id goes to the caller through the
        /// out parameter instead of being kept on the object.
        /// </summary>
        public void FromDataRow
        (
            DataRow dr,
            out Guid id_request_calculation_item
        )
        {
            id_request_calculation_item = Utils.GetGuid( dr, "ID_REQUEST_CALCULATION_ITEM" );
            this.id_period = (int)Utils.GetInt( dr, "ID_PERIOD" );
            this.date = Utils.GetDate( dr, "DATEPOINT" ); // Здесь DATEPOINT
            this.qty = Utils.GetDecimal( dr, "QTY" );
            this.remain = Utils.GetDecimal(dr, "REMAIN" );
        }

        public void FromDataReader
        (
            SqlDataReader reader,
            out Guid id_request_calculation_item
        )
        {
            // This is the reader counterpart of the DataRow overload, using the same DATEPOINT
            // column and returning the item id the same way.
            id_request_calculation_item = Utils.GetGuid( reader["ID_REQUEST_CALCULATION_ITEM"] );
            this.id_period = (int)Utils.GetInt( reader["ID_PERIOD"] );
            this.date = Utils.GetDate( reader["DATEPOINT"] );
            this.qty = Utils.GetDecimal( reader["QTY"] );
            this.remain = Utils.GetDecimal(reader["REMAIN"] );
        }

        #endregion
    }
}
