/*
 * Keeps one lot price: lot, price type, value, VAT rate, validity period and scaling ratio. The
 * constructor builds it from a DataRow, ToDataRow copies it back into one, and ToXml writes it as
 * child nodes. All three use the same upper-case column names, so all three lists must change
 * together when a column is added.
 */
using System;
using ralraRex.Interfaces;
using System.Data;
using ralraRex.Common;
using System.Xml;

namespace ralraRex.Server.Core
{
	/// <summary>
    /// Класс обеспечивает хранение цен на партии.
    /// </summary>
    [Serializable]
	public class LOT_PRICE : BusinessObject
	{
        /// <summary>
        /// These fields are protected, so subclasses can reach them directly; the properties below
        /// simply pass values through.
        /// </summary>
        protected Int64 id_lot_price;
        protected Int64 id_lot;
        protected Int64 id_price_type;
        protected decimal value;
        protected decimal vat_rate;
        protected DateTime date_valid_from;
        protected DateTime date_valid_to;
        protected Int64 id_scaling_ratio;

        public LOT_PRICE()
		{
		}

		/// <summary>
		/// Each column is read through a typed DalcUtils getter, so how DBNull or a missing column
		/// is treated is up to those helpers.
		/// </summary>
		public LOT_PRICE(DataRow row)
		{
			ID_LOT_PRICE = DalcUtils.GetLong(row, "ID_LOT_PRICE");
			ID_LOT = DalcUtils.GetLong(row, "ID_LOT");
			ID_PRICE_TYPE = DalcUtils.GetLong(row, "ID_PRICE_TYPE");
			VALUE = DalcUtils.GetDecimal(row, "VALUE");
			DATE_VALID_FROM = DalcUtils.GetDateTime(row, "DATE_VALID_FROM");
			DATE_VALID_TO = DalcUtils.GetDateTime(row, "DATE_VALID_TO");
			ID_SCALING_RATIO = DalcUtils.GetLong(row, "ID_SCALING_RATIO");
            VAT_RATE = DalcUtils.GetDecimal(row, "VAT_RATE");
        }

		/// <summary>
		/// Writes into the row the caller passes and returns that same row. The row must already
		/// have all eight columns, because the DataRow indexer throws ArgumentException for a
		/// column it lacks.
		/// </summary>
		public DataRow ToDataRow(DataRow row)
		{

			row["ID_LOT_PRICE"] = ID_LOT_PRICE;
			row["ID_LOT"] = ID_LOT;
			row["ID_PRICE_TYPE"] = ID_PRICE_TYPE;
			row["VALUE"] = VALUE;
			row["DATE_VALID_FROM"] = DATE_VALID_FROM;
			row["DATE_VALID_TO"] = DATE_VALID_TO;
			row["ID_SCALING_RATIO"] = ID_SCALING_RATIO;
            row["VAT_RATE"] = VAT_RATE;

			return row;
		}

        /// <summary>
        /// Writes the same eight values, in the same order, as ToDataRow. Unlike LOT_MV.ToXml, it
        /// passes doc along with root to DalcUtils.AddNode.
        /// </summary>
        public void ToXml(XmlDocument doc, XmlNode root)
        {
			DalcUtils.AddNode(doc, root, "ID_LOT_PRICE", ID_LOT_PRICE);
			DalcUtils.AddNode(doc, root, "ID_LOT", ID_LOT);
			DalcUtils.AddNode(doc, root, "ID_PRICE_TYPE", ID_PRICE_TYPE);
			DalcUtils.AddNode(doc, root, "VALUE", VALUE);
			DalcUtils.AddNode(doc, root, "DATE_VALID_FROM", DATE_VALID_FROM);
			DalcUtils.AddNode(doc, root, "DATE_VALID_TO", DATE_VALID_TO);
			DalcUtils.AddNode(doc, root, "ID_SCALING_RATIO", ID_SCALING_RATIO);
            DalcUtils.AddNode(doc, root, "VAT_RATE", VAT_RATE);
        }

        #region Get&Set Region

        public Int64 ID_LOT_PRICE
        {
            get { return id_lot_price; }
            set { id_lot_price = value; }
        }

        public Int64 ID_LOT
        {
            get { return id_lot; }
            set { id_lot = value; }
        }

        public Int64 ID_PRICE_TYPE
        {
            get { return id_price_type; }
            set { id_price_type = value; }
        }

        public decimal VALUE
        {
            get { return value; }
            // The setter's implicit parameter is also named value, so this.value is needed to
            // reach the field; without it the assignment would write the parameter to itself.
            set { this.value = value;}
        }

        public decimal VAT_RATE
        {
            get { return vat_rate; }
            set { vat_rate = value; }
        }

        public DateTime DATE_VALID_FROM
        {
            get { return date_valid_from; }
            set { date_valid_from = value; }
        }

        public DateTime DATE_VALID_TO
        {
            get { return date_valid_to; }
            set { date_valid_to = value; }
        }

        public Int64 ID_SCALING_RATIO
        {
            get { return id_scaling_ratio; }
            set { id_scaling_ratio = value; }
        }

        #endregion
	}
}
