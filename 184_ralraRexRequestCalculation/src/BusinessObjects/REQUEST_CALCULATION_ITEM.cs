/*
 * Holds one line of a request calculation: a goods item or a classifier group row, with its stock,
 * need, sums and last price. FromDataReader fills the line from whatever columns a result set has,
 * and FromDataReaderLoad reuses that mapping for saved rows. ToXml writes back only ids and
 * numeric values. PERIODS and the date bounds are not read from the reader here.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Request.Calculation.BusinessObjects
{
    /// <summary>
    /// Строка расчёта заявки: товар (или строка группы классификатора) с остатком, потребностью,
    /// суммами и периодами продаж. Columns and XML nodes carry the property names.
    /// </summary>
    public class REQUEST_CALCULATION_ITEM
    {
        public Guid ID_REQUEST_CALCULATION_ITEM { get; set; }
        public Guid ID_REQUEST_CALCULATION { get; set; }
        public Guid ID_GOODS { get; set; }
        public string GOODS_NAME { get; set; }
        public Guid ID_GOODS_CLASSIFIER { get; set; }
        public string GOODS_CLASSIFIER_NAME { get; set; }
        public string PRODUCER_NAME { get; set; }
        public string SUPPLIER_NAME { get; set; }
        public bool IS_GROUP { get; set; }
        public string ABCCATEGORY { get; set; }
        public decimal REMAIN { get; set; }
        public decimal ON_THE_WAY { get; set; }
        public decimal MIN_QTY { get; set; }
        public decimal NEEDS { get; set; }
        public decimal QTY_SUB { get; set; }
        public decimal RETAIL_SUM { get; set; }
        public decimal SUPPLIER_SUM { get; set; }
        public decimal PROFIT_SUM { get; set; }
        public decimal LAST_PRICE { get; set; }
        public DateTime LAST_PRICE_DATE { get; set; }
        public DateTime LAST_SALE_DATE { get; set; }
        public bool UNMARKETABLE_GOODS { get; set; }

        /// <summary>
        /// Границы периода расчёта (из интервалов), заданные при загрузке.
        /// </summary>
        public DateTime MIN_DATE { get; set; }
        public DateTime MAX_DATE { get; set; }
        public int COUNT_DAYS { get; set; }

        /// <summary>
        /// Starts as an empty list, so a new item can be added to without a null check. The setter
        /// replaces the list as a whole.
        /// </summary>
        private List<PERIODS> periods = new List<PERIODS>();
        public List<PERIODS> PERIODS
        {
            get { return periods; }
            set { periods = value; }
        }

        /// <summary>
        /// A row of the calculation procedure; a column the result lacks leaves its property as it is.
        /// </summary>
        public void FromDataReader(SqlDataReader reader)
        {
            // Column names are collected case-insensitively, so a result column named id_goods
            // still maps to ID_GOODS.
            var columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < reader.FieldCount; i++)
                columns.Add(reader.GetName(i));
            // Each property is set only when its column is present. For example, a result with
            // only ID_GOODS and REMAIN updates those two and leaves the rest at their previous or
            // default values. Converting each value, including DBNull, is left to the Utils
            // getters.
            if (columns.Contains("ID_REQUEST_CALCULATION_ITEM")) ID_REQUEST_CALCULATION_ITEM = Utils.GetGuid(reader["ID_REQUEST_CALCULATION_ITEM"]);
            if (columns.Contains("ID_REQUEST_CALCULATION")) ID_REQUEST_CALCULATION = Utils.GetGuid(reader["ID_REQUEST_CALCULATION"]);
            if (columns.Contains("ID_GOODS")) ID_GOODS = Utils.GetGuid(reader["ID_GOODS"]);
            if (columns.Contains("GOODS_NAME")) GOODS_NAME = Utils.GetString(reader["GOODS_NAME"]);
            if (columns.Contains("ID_GOODS_CLASSIFIER")) ID_GOODS_CLASSIFIER = Utils.GetGuid(reader["ID_GOODS_CLASSIFIER"]);
            if (columns.Contains("GOODS_CLASSIFIER_NAME")) GOODS_CLASSIFIER_NAME = Utils.GetString(reader["GOODS_CLASSIFIER_NAME"]);
            if (columns.Contains("PRODUCER_NAME")) PRODUCER_NAME = Utils.GetString(reader["PRODUCER_NAME"]);
            if (columns.Contains("SUPPLIER_NAME")) SUPPLIER_NAME = Utils.GetString(reader["SUPPLIER_NAME"]);
            if (columns.Contains("IS_GROUP")) IS_GROUP = Utils.GetBool(reader["IS_GROUP"]);
            if (columns.Contains("ABCCATEGORY")) ABCCATEGORY = Utils.GetString(reader["ABCCATEGORY"]);
            if (columns.Contains("REMAIN")) REMAIN = Utils.GetDecimal(reader["REMAIN"]);
            if (columns.Contains("ON_THE_WAY")) ON_THE_WAY = Utils.GetDecimal(reader["ON_THE_WAY"]);
            if (columns.Contains("MIN_QTY")) MIN_QTY = Utils.GetDecimal(reader["MIN_QTY"]);
            if (columns.Contains("NEEDS")) NEEDS = Utils.GetDecimal(reader["NEEDS"]);
            if (columns.Contains("QTY_SUB")) QTY_SUB = Utils.GetDecimal(reader["QTY_SUB"]);
            if (columns.Contains("RETAIL_SUM")) RETAIL_SUM = Utils.GetDecimal(reader["RETAIL_SUM"]);
            if (columns.Contains("SUPPLIER_SUM")) SUPPLIER_SUM = Utils.GetDecimal(reader["SUPPLIER_SUM"]);
            if (columns.Contains("LAST_PRICE")) LAST_PRICE = Utils.GetDecimal(reader["LAST_PRICE"]);
            if (columns.Contains("LAST_PRICE_DATE")) LAST_PRICE_DATE = Utils.GetDate(reader["LAST_PRICE_DATE"]);
        }

        /// <summary>
        /// A saved row of the calculation (with its own id): the same columns as FromDataReader.
        /// </summary>
        public void FromDataReaderLoad(SqlDataReader reader)
        {
            // Delegates entirely to FromDataReader, so a column added there is loaded by both
            // paths.
            FromDataReader(reader);
        }

        /// <summary>
        /// Writes the row for saving; groups are rows of the view only and are saved as goods rows are.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            // Names, producer, supplier, ABC category and the group flag are not written. Only ids
            // and numeric values go back.
            Utils.AddNode(root, "ID_REQUEST_CALCULATION_ITEM", ID_REQUEST_CALCULATION_ITEM);
            Utils.AddNode(root, "ID_REQUEST_CALCULATION", ID_REQUEST_CALCULATION);
            Utils.AddNode(root, "ID_GOODS", ID_GOODS);
            Utils.AddNode(root, "ID_GOODS_CLASSIFIER", ID_GOODS_CLASSIFIER);
            Utils.AddNode(root, "REMAIN", REMAIN);
            Utils.AddNode(root, "ON_THE_WAY", ON_THE_WAY);
            Utils.AddNode(root, "MIN_QTY", MIN_QTY);
            Utils.AddNode(root, "NEEDS", NEEDS);
            Utils.AddNode(root, "QTY_SUB", QTY_SUB);
            Utils.AddNode(root, "RETAIL_SUM", RETAIL_SUM);
            Utils.AddNode(root, "SUPPLIER_SUM", SUPPLIER_SUM);
            Utils.AddNode(root, "LAST_PRICE", LAST_PRICE);
            // LAST_PRICE_DATE is left out when it was never set, that is, while it still equals
            // DateTime.MinValue.
            if (LAST_PRICE_DATE != DateTime.MinValue) Utils.AddNode(root, "LAST_PRICE_DATE", LAST_PRICE_DATE);
        }
    }
}
