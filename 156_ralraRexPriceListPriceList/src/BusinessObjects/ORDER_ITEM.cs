using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.PriceList.PriceList.BusinessObjects
{
    /// <summary>
    /// Строка заказа (первая таблица USP_ORDER_LOAD_BY_ID, строки отказов USP_ORDER_LOAD_REFUSAL*)
    /// с партиями, которые под неё зарезервированы.
    /// </summary>
    public class ORDER_ITEM : IContractsGoodsDocItem
    {
        public ORDER_ITEM()
        {
            LOTS_LIST = new List<ORDERS_ITEM_LOTS>();
        }

        public Guid ID_ORDER_ITEM_GLOBAL { get; set; }
        public Guid ID_ORDER_GLOBAL { get; set; }
        public Guid ID_CONTRACTS_GOODS_GLOBAL { get; set; }
        public long ID_GOODS { get; set; }
        public string GOODS_CODE { get; set; }
        public string GOODS_NAME { get; set; }
        public decimal QUANTITY { get; set; }
        /// <summary>Количество к отгрузке (в отказе — отгружаемое по строке).</summary>
        public decimal QUANTITY_PASS { get; set; }
        public decimal PRICE { get; set; }
        public int NUMERATOR { get; set; }
        public int DENOMINATOR { get; set; }
        /// <summary>"+" — под строку зарезервированы партии.</summary>
        public string STATE { get; set; }
        /// <summary>Количество, связанное с партиями (считается на форме).</summary>
        public decimal QUANTITY_BIND { get; set; }
        /// <summary>Сумма отгрузки по связанным партиям (считается на форме).</summary>
        public decimal RETAIL_SUM_PASS { get; set; }

        public List<ORDERS_ITEM_LOTS> LOTS_LIST { get; private set; }

        /// <summary>Код товара поставщика, как он пишется в файле отказа (RECORD_ID).</summary>
        public string GoodsCodeAsString
        {
            get { return GOODS_CODE ?? string.Empty; }
        }

        public void FromDataReader(SqlDataReader reader)
        {
            ID_ORDER_ITEM_GLOBAL = Utils.GetGuid(reader["ID_ORDER_ITEM_GLOBAL"]);
            ID_ORDER_GLOBAL = Utils.GetGuid(reader["ID_ORDER_GLOBAL"]);
            ID_CONTRACTS_GOODS_GLOBAL = Utils.GetGuid(reader["ID_CONTRACTS_GOODS_GLOBAL"]);
            ID_GOODS = Utils.GetLong(reader["ID_GOODS"]);
            GOODS_CODE = Utils.GetString(reader["GOODS_CODE"]);
            GOODS_NAME = Utils.GetString(reader["GOODS_NAME"]);
            QUANTITY = Utils.GetDecimal(reader["QUANTITY"]);
            PRICE = Utils.GetDecimal(reader["PRICE"]);
            NUMERATOR = Utils.GetInt(reader["NUMERATOR"]);
            DENOMINATOR = Utils.GetInt(reader["DENOMINATOR"]);
            STATE = Utils.GetString(reader["STATE"]);
        }

        /// <summary>
        /// Только то, что нужно отказу; остальные поля остаются по умолчанию.
        /// </summary>
        public void FromDataReaderRefusal(SqlDataReader reader)
        {
            ID_ORDER_ITEM_GLOBAL = Utils.GetGuid(reader["ID_ORDER_ITEM_GLOBAL"]);
            ID_ORDER_GLOBAL = Utils.GetGuid(reader["ID_ORDER_GLOBAL"]);
            GOODS_CODE = Utils.GetString(reader["GOODS_CODE"]);
            GOODS_NAME = Utils.GetString(reader["GOODS_NAME"]);
            QUANTITY = Utils.GetDecimal(reader["QUANTITY"]);
            QUANTITY_PASS = Utils.GetDecimal(reader["QUANTITY_PASS"]);
            PRICE = Utils.GetDecimal(reader["PRICE"]);
        }

        /// <summary>
        /// Строка в XML сохранения заказа (узел ITEM); её партии пишутся рядом узлами LOTS.
        /// </summary>
        public void ToXmlFromForm(XmlNode root)
        {
            Utils.AddNode(root, "ID_ORDER_ITEM_GLOBAL", ID_ORDER_ITEM_GLOBAL);
            if (ID_CONTRACTS_GOODS_GLOBAL != Guid.Empty)
                Utils.AddNode(root, "ID_CONTRACTS_GOODS_GLOBAL", ID_CONTRACTS_GOODS_GLOBAL);
            Utils.AddNode(root, "QUANTITY_BIND", QUANTITY_BIND);
            Utils.AddNode(root, "RETAIL_SUM_PASS", RETAIL_SUM_PASS);
            if (!string.IsNullOrEmpty(STATE))
                Utils.AddNode(root, "STATE", STATE);
        }

        /// <summary>
        /// Строка отказа (узел ROW файла REFUS_*.xml).
        /// </summary>
        public void ToXmlRefusal(XmlNode root)
        {
            Utils.AddNode(root, "CODE", GoodsCodeAsString);
            Utils.AddNode(root, "NAME", GOODS_NAME);
            Utils.AddNode(root, "QTY", QUANTITY);
            Utils.AddNode(root, "QTY_PASS", QUANTITY_PASS);
            Utils.AddNode(root, "PRICE", PRICE);
        }

        void IContractsGoodsDocItem.Bind(CONTRACTS_GOODS goods)
        {
            // null отвязывает строку от товара контракта.
            ID_CONTRACTS_GOODS_GLOBAL = goods != null ? goods.ID_CONTRACTS_GOODS_GLOBAL : Guid.Empty;
        }
    }
}
