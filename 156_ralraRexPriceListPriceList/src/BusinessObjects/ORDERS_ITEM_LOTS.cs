/*
 * Lot reserved against an order line. FromDataReader copies every column of the reader's current
 * row into the matching property by column name, using the Utils converters. ToXmlFromForm writes
 * back only the order-line Guid, the lot Guid and the quantity for saving.
 */
using System;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.PriceList.PriceList.BusinessObjects
{
    /// <summary>
    /// Партия, зарезервированная под строку заказа (строка USP_ORDERS_ITEM_LOTS_LOAD и третья
    /// таблица USP_ORDER_LOAD_BY_ID; сохраняется узлом LOTS в USP_ORDERS_SAVE).
    /// </summary>
    public class ORDERS_ITEM_LOTS
    {
        public Guid ID_ORDER_ITEM_GLOBAL { get; set; }
        public Guid ID_LOT_GLOBAL { get; set; }
        public string LOT_NAME { get; set; }
        public string GOODS_NAME { get; set; }
        public string COUNTRY_NAME { get; set; }
        public string PRODUCER_NAME { get; set; }
        public decimal QUANTITY { get; set; }
        public string UNIT { get; set; }
        public DateTime BEST_BEFORE { get; set; }
        public decimal RETAIL_PRICE { get; set; }
        public decimal SUPPLIER_PRICE { get; set; }
        public int NUMERATOR { get; set; }
        public int DENOMINATOR { get; set; }

        /// <summary>
        /// The reader must be on a row, after Read has returned true, and must contain every column
        /// listed here. A missing column makes the indexer throw.
        /// </summary>
        public void FromDataReader(SqlDataReader reader)
        {
            ID_ORDER_ITEM_GLOBAL = Utils.GetGuid(reader["ID_ORDER_ITEM_GLOBAL"]);
            ID_LOT_GLOBAL = Utils.GetGuid(reader["ID_LOT_GLOBAL"]);
            LOT_NAME = Utils.GetString(reader["LOT_NAME"]);
            GOODS_NAME = Utils.GetString(reader["GOODS_NAME"]);
            COUNTRY_NAME = Utils.GetString(reader["COUNTRY_NAME"]);
            PRODUCER_NAME = Utils.GetString(reader["PRODUCER_NAME"]);
            QUANTITY = Utils.GetDecimal(reader["QUANTITY"]);
            UNIT = Utils.GetString(reader["UNIT"]);
            BEST_BEFORE = Utils.GetDate(reader["BEST_BEFORE"]);
            RETAIL_PRICE = Utils.GetDecimal(reader["RETAIL_PRICE"]);
            SUPPLIER_PRICE = Utils.GetDecimal(reader["SUPPLIER_PRICE"]);
            NUMERATOR = Utils.GetInt(reader["NUMERATOR"]);
            DENOMINATOR = Utils.GetInt(reader["DENOMINATOR"]);
        }

        /// <summary>
        /// Партия в XML сохранения заказа: строка, партия и зарезервированное количество.
        /// </summary>
        public void ToXmlFromForm(XmlNode root)
        {
            // Names, unit, dates and prices are read but never written, so only the link between
            // line and lot and the reserved quantity are saved.
            Utils.AddNode(root, "ID_ORDER_ITEM_GLOBAL", ID_ORDER_ITEM_GLOBAL);
            Utils.AddNode(root, "ID_LOT_GLOBAL", ID_LOT_GLOBAL);
            Utils.AddNode(root, "QUANTITY", QUANTITY);
        }
    }
}
