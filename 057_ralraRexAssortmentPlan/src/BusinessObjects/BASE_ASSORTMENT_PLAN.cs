/*
 * Holds one base assortment-plan row keyed by goods id alone, carrying supplier, producer and
 * trade-name details, and writes part of it as XML. Only ID_GOODS carries TableKeyField, and the
 * next eight properties carry TableField. As an IBusinessObject the row reports ID_GOODS as RowId,
 * GOODS_NAME as RowText and an empty Guid. ToXml only reads properties and hands them to
 * Utils.AddNode with the caller's node.
 */
using System;
using System.Xml;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;

namespace ralraRex.AssortmentPlan.BusinessObjects
{
    [Serializable]
    public class BASE_ASSORTMENT_PLAN : IBusinessObject
    {
        [TableKeyField]
        public Int64 ID_GOODS { get; set; }
        [TableField]
        public decimal ADPRICE_SAL { get; set; }
        [TableField]
        public decimal PRICE_SAL { get; set; }
        [TableField]
        public decimal MIN_ADPRICE { get; set; }
        [TableField]
        public decimal MAX_ADPRICE { get; set; }
        [TableField]
        public decimal PRICE_SUP { get; set; }
        [TableField]
        public Int64 ID_SUPPLIER { get; set; }
        [TableField]
        public Boolean AUTO_CALC { get; set; }
        [TableField]
        public decimal QUANTITY_MIN { get; set; }
        /// <summary>
        /// ToXml writes none of the dates, names, ID_PRODUCER, ID_TRADE_NAME, ASSORTMENT_TYPE or
        /// ID_GOODS_GLOBAL.
        /// </summary>
        public DateTime DATE_FROM { get; set; }
        public DateTime DATE_TO { get; set; }
        public DateTime DATE_APPROVING { get; set; }
        public Boolean QUANTITY_MIN_FILLED { get; set; }
        public String ABC_GROUP_NAME_BY_SALES_COUNT { get; set; }
        public String ABC_GROUP_NAME_BY_PROFIT { get; set; }
        public decimal MAX_REST { get; set; }
        public decimal LIM_CREATE_REQUEST { get; set; }
        public decimal SPEED_SALE { get; set; }
        public string SUPPLIER_NAME { get; set; }
        public string GOODS_NAME { get; set; }
        public Int64 ID_PRODUCER { get; set; }
        public string PRODUCER_NAME { get; set; }
        public Int64 ID_TRADE_NAME { get; set; }
        public string TRADE_NAME { get; set; }
        public decimal MAX_BALANCE { get; set; }
        public decimal THRESHOLD_ORDERING { get; set; }
        public decimal MIN_RESERVE { get; set; }
        public String ASSORTMENT_TYPE { get; set; }
        public Guid ID_GOODS_GLOBAL { get; set; }

        public Guid RowGuid
        {
            get { return Guid.Empty; }
        }

        public Int64 RowId
        {
            get { return ID_GOODS; }
        }

        public string RowText
        {
            get { return GOODS_NAME; }
        }

        /// <summary>
        /// Unlike ASSORTMENT_PLAN.ToXml, MIN_ADPRICE and MAX_ADPRICE are skipped when zero or
        /// negative, so MIN_ADPRICE = 0 gives no node. There is also no contractor id,
        /// supplier-correction flag or AP_GROUP_AU to write.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            if (ID_GOODS != 0)
                Utils.AddNode(root, "ID_GOODS", ID_GOODS);
            if (ADPRICE_SAL > 0)
                Utils.AddNode(root, "ADPRICE_SAL", ADPRICE_SAL);
            if (PRICE_SAL > 0)
                Utils.AddNode(root, "PRICE_SAL", PRICE_SAL);
            if (MIN_ADPRICE > 0)
                Utils.AddNode(root, "MIN_ADPRICE", MIN_ADPRICE);
            if (MAX_ADPRICE > 0)
                Utils.AddNode(root, "MAX_ADPRICE", MAX_ADPRICE);
            if (PRICE_SUP > 0)
                Utils.AddNode(root, "PRICE_SUP", PRICE_SUP);
            if (ID_SUPPLIER != 0)
                Utils.AddNode(root, "ID_SUPPLIER", ID_SUPPLIER);
            // A flagged QUANTITY_MIN of 0 is written, while an unflagged value is left out
            // whatever it holds.
            if (QUANTITY_MIN_FILLED)
                Utils.AddNode(root, "QUANTITY_MIN", QUANTITY_MIN);
            // These three are written with no check, so 0 or a negative value still gives a node.
            Utils.AddNode(root, "MAX_BALANCE", MAX_BALANCE);
            Utils.AddNode(root, "THRESHOLD_ORDERING", THRESHOLD_ORDERING);
            Utils.AddNode(root, "MIN_RESERVE", MIN_RESERVE);
            Utils.AddNode(root, "AUTO_CALC", AUTO_CALC);
            if (MAX_REST > 0)
                Utils.AddNode(root, "MAX_REST", MAX_REST);
            if (LIM_CREATE_REQUEST > 0)
                Utils.AddNode(root, "LIM_CREATE_REQUEST", LIM_CREATE_REQUEST);
            if (SPEED_SALE > 0)
                Utils.AddNode(root, "SPEED_SALE", SPEED_SALE);
            // The ABC group names are passed as they are, null included.
            Utils.AddNode(root, "ABC_GROUP_NAME_BY_SALES_COUNT", ABC_GROUP_NAME_BY_SALES_COUNT);
            Utils.AddNode(root, "ABC_GROUP_NAME_BY_PROFIT", ABC_GROUP_NAME_BY_PROFIT);
        }
    }
}
