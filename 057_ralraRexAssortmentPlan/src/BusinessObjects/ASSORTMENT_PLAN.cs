/*
 * Holds one assortment-plan row for a pair of contractor and goods ids and writes part of it as
 * XML. Both ids carry TableKeyField and the next eight properties carry TableField; the rest carry
 * no attribute. As an IBusinessObject the row reports ID_GOODS as its RowId, GOODS_NAME as its
 * RowText and an empty Guid. So rows for the same goods under different contractors share one
 * RowId. ToXml only reads properties and hands them to Utils.AddNode with the caller's node.
 */
using System;
using System.Xml;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;

namespace ralraRex.AssortmentPlan.BusinessObjects
{
    [Serializable]
	public class ASSORTMENT_PLAN : IBusinessObject
	{
		/// <summary>
		/// Together with ID_GOODS, this forms the pair of properties marked as key fields.
		/// </summary>
		[TableKeyField]
		public Int64 ID_CONTRACTOR { get; set; }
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
        /// From here down the properties carry no TableField attribute, and ToXml writes none of
        /// the three dates below.
        /// </summary>
        public DateTime DATE_FROM{ get; set; }
        public DateTime DATE_TO { get; set; }
        public DateTime DATE_APPROVING { get; set; }
	    public Boolean QUANTITY_MIN_FILLED { get; set; }
	    public String ABC_GROUP_NAME_BY_SALES_COUNT { get; set; }
        public String ABC_GROUP_NAME_BY_PROFIT { get; set; }
        public Boolean APPLY_SUPPLIER_CORRECTION { get; set; }
        public decimal MAX_REST { get; set; }
        public decimal LIM_CREATE_REQUEST { get; set; }
        public decimal SPEED_SALE { get; set; }
        public string AP_GROUP_AU { get; set; }
        public string CONTRACTOR_NAME { get; set; }
        public string GOODS_NAME { get; set; }
	    public string PRODUCER_NAME { get; set; }

        public decimal MAX_BALANCE { get; set; }
        public decimal THRESHOLD_ORDERING { get; set; }
        public decimal MIN_RESERVE { get; set; }
        public String ASSORTMENT_TYPE { get; set; }
        public Guid ID_ASSORTMENT_PLAN_GLOBAL { get; set; }
        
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
        /// Zero ids and zero or negative prices, MAX_REST, LIM_CREATE_REQUEST and SPEED_SALE are
        /// left out. For example, PRICE_SAL = 0 or -1 gives no PRICE_SAL node, while 0.01 gives
        /// one.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            if (ID_CONTRACTOR != 0)
                Utils.AddNode(root, "ID_CONTRACTOR", ID_CONTRACTOR);
            if (ID_GOODS != 0)
                Utils.AddNode(root, "ID_GOODS", ID_GOODS);
            if (ADPRICE_SAL > 0)
                Utils.AddNode(root, "ADPRICE_SAL", ADPRICE_SAL);
            if (PRICE_SAL > 0)
                Utils.AddNode(root, "PRICE_SAL", PRICE_SAL);
            // MIN_ADPRICE and MAX_ADPRICE are written even at 0, unlike in
            // BASE_ASSORTMENT_PLAN.ToXml.
            Utils.AddNode(root, "MIN_ADPRICE", MIN_ADPRICE);
            Utils.AddNode(root, "MAX_ADPRICE", MAX_ADPRICE);
            if (PRICE_SUP > 0)
                Utils.AddNode(root, "PRICE_SUP", PRICE_SUP);
            if (ID_SUPPLIER != 0)
                Utils.AddNode(root, "ID_SUPPLIER", ID_SUPPLIER);
            // QUANTITY_MIN depends only on QUANTITY_MIN_FILLED: a flagged 0 is written, an
            // unflagged 10 is not, so the flag must be kept in step with the value.
            if (QUANTITY_MIN_FILLED)
                Utils.AddNode(root, "QUANTITY_MIN", QUANTITY_MIN);
            Utils.AddNode(root, "AUTO_CALC", AUTO_CALC);
            Utils.AddNode(root, "AP_GROUP_AU", AP_GROUP_AU);
            if (MAX_REST > 0)
                Utils.AddNode(root, "MAX_REST", MAX_REST);
            if (LIM_CREATE_REQUEST > 0)
                Utils.AddNode(root, "LIM_CREATE_REQUEST", LIM_CREATE_REQUEST);
            if (SPEED_SALE > 0)
                Utils.AddNode(root, "SPEED_SALE", SPEED_SALE);
            // String values are passed as they are, so a null group name reaches AddNode as null.
            Utils.AddNode(root, "ABC_GROUP_NAME_BY_SALES_COUNT", ABC_GROUP_NAME_BY_SALES_COUNT);
            Utils.AddNode(root, "ABC_GROUP_NAME_BY_PROFIT", ABC_GROUP_NAME_BY_PROFIT);
            Utils.AddNode(root, "APPLY_SUPPLIER_CORRECTION", APPLY_SUPPLIER_CORRECTION);
            Utils.AddNode(root, "MAX_BALANCE", MAX_BALANCE);
            Utils.AddNode(root, "THRESHOLD_ORDERING", THRESHOLD_ORDERING);
            Utils.AddNode(root, "MIN_RESERVE", MIN_RESERVE);
        }
	}
}
