/*
 * Contract data holders and their XML writers. CONTRACTS, CONTRACTS_GOODS and CONTRACTS_MONTH_SUM
 * append one child element per field to a caller-supplied XmlNode through
 * MetaData.Core.Utils.AddNode. Several optional fields are skipped while they still hold a default
 * or out-of-range value, and each writer stamps the user from the current security context.
 * CONTRACTS_DELIVERY and its items build LINQ to XML trees instead. The *_COMPLETE_INFO and
 * CONTRACTS_INFO classes only carry values. CONTRACTS_WITH_GOODS adds a goods list and a lookup by
 * goods guid, which must be rebuilt with MakeGoodsDict whenever the list changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ralraRex.Contracts.BusinessObjects
{
	/// <summary>
	/// Contract header record. Callers set its properties, ToXml writes a chosen subset of them,
	/// and RowGuid, RowId and RowText give its row identity.
	/// </summary>
	public class CONTRACTS : ralraRex.CommonEx.Base.ObjectController.IBusinessObject, IContractsXML
	{
        public CONTRACTS()
        {
            // These defaults let a fresh contract serialize without its optional parts. MinValue
            // here and the empty guids below make ToXml omit DATE_DELETED, ID_TASK_PROGRAM_GLOBAL
            // and ID_FEE_SCALE_TYPE_GLOBAL. END_DATE is also set to MinValue, but it is written
            // regardless. BALANCE starts true and is therefore sent as 1.
            DATE_DELETED = DateTime.MinValue;        
            ID_FEE_SCALE_TYPE_GLOBAL = Guid.Empty;
            ID_TASK_PROGRAM_GLOBAL = Guid.Empty;
            END_DATE = DateTime.MinValue;
            BALANCE = true;
            CHECK_SUM = false;
        }

		/// <summary>
		/// ToXml writes this under the element name PERCENT_SERVICE, not PERCENT.
		/// </summary>
		public decimal PERCENT { get; set; }
		/// <summary>
		/// Reaches the XML only when TYPE is exactly SUPPLY; for any other type ToXml writes 0 in
		/// its place.
		/// </summary>
		public int DAYS_TREATMENT { get; set; }
		/// <summary>
		/// SUM_SAL, SUM_SUP, SUM_TOTAL and CONTRACTOR live in memory only; ToXml writes none of
		/// them.
		/// </summary>
		public decimal SUM_SAL { get; set; }
		public decimal SUM_SUP { get; set; }
		public decimal SUM_TOTAL { get; set; }
		public string CONTRACTOR { get; set; }

		public System.DateTime DATE_CONTRACTS { get; set; }
		public string PERIOD { get; set; }
		public int PLAN_TYPE { get; set; }
		public bool BALANCE { get; set; }
		public string NOTICE_NUM { get; set; }
		public System.DateTime NOTICE_DATE { get; set; }
		public System.Guid ID_MANAGER { get; set; }
		public bool IS_BONUS { get; set; }
		public System.Guid ID_CONTRACTS_GLOBAL { get; set; }
		public string NAME { get; set; }
		public long ID_CONTRACTOR { get; set; }
		/// <summary>
		/// ToXml writes ID_CONTRACTOR but not this guid form of the contractor id.
		/// </summary>
		public System.Guid ID_CONTRACTOR_GLOBAL { get; set; }
		/// <summary>
		/// ToXml compares this case-sensitively with SUPPLY to decide what goes into
		/// DAYS_TREATMENT.
		/// </summary>
		public string TYPE { get; set; }

		public System.DateTime START_DATE { get; set; }

		public System.DateTime END_DATE { get; set; }

		public int DAYS_OF_DELAY { get; set; }

		public bool TYPE_OF_DELAY { get; set; }
		public string COMMENT { get; set; }
		public System.Guid ID_TASK_PROGRAM_GLOBAL { get; set; }
		public System.Guid ID_FEE_SCALE_TYPE_GLOBAL { get; set; }
		public bool ENTRY { get; set; }
		public System.DateTime DATE_DELETED { get; set; }
		public decimal REQ_AMOUNT { get; set; }
		public bool CHECK_SUM { get; set; }
		public string FUNDING_SOURCE { get; set; }
		public string CONTRACTOR_CODE { get; set; }
		public string LOT_NUM { get; set; }
		public string PROTOKOL { get; set; }
		public System.DateTime PROTOKOL_DATE { get; set; }
		public long ID_CONTRACTOR_LOT_WINNER { get; set; }

		/// <summary>
		/// HAS_MOVEMENT is held in memory only and is not written by ToXml.
		/// </summary>
		public bool HAS_MOVEMENT { get; set; }

		public bool IS_DEFAULT { get; set; }

		public string CODE_SUPPLIER { get; set; }

		public System.DateTime LOCK_DATE { get; set; }

		public decimal LIMIT_DEBIT_DEBT { get; set; }

		public bool LIMIT_DEBIT_DEBT_ACTIVE { get; set; }

		public int DAYS_OF_INDIVIDUAL_DELAY { get; set; }

		public bool TYPE_OF_INDIVIDUAL_DELAY { get; set; }

		/// <summary>
		/// Appends elements to root in a fixed order. Conditional fields are left out entirely
		/// rather than written empty, so an absent element, not an empty one, marks an unset value.
		/// </summary>
		public void ToXml(XmlNode root)
		{
			MetaData.Core.Utils.AddNode(root, "ID_CONTRACTS_GLOBAL", ID_CONTRACTS_GLOBAL);
			MetaData.Core.Utils.AddNode(root, "NAME", NAME);
			MetaData.Core.Utils.AddNode(root, "ID_CONTRACTOR", ID_CONTRACTOR);
			MetaData.Core.Utils.AddNode(root, "TYPE", TYPE);
			MetaData.Core.Utils.AddNode(root, "START_DATE", START_DATE);
			MetaData.Core.Utils.AddNode(root, "END_DATE", END_DATE);
			MetaData.Core.Utils.AddNode(root, "DAYS_OF_DELAY", DAYS_OF_DELAY);
			MetaData.Core.Utils.AddNode(root, "TYPE_OF_DELAY", TYPE_OF_DELAY);
			MetaData.Core.Utils.AddNode(root, "COMMENT", COMMENT);

			// Guid.Empty means no task program is linked, and the element is omitted instead of
			// carrying an empty guid.
			if (ID_TASK_PROGRAM_GLOBAL != Guid.Empty)
				MetaData.Core.Utils.AddNode(root, "ID_TASK_PROGRAM_GLOBAL", ID_TASK_PROGRAM_GLOBAL);

			if (ID_FEE_SCALE_TYPE_GLOBAL != Guid.Empty)
				MetaData.Core.Utils.AddNode(root, "ID_FEE_SCALE_TYPE_GLOBAL", ID_FEE_SCALE_TYPE_GLOBAL);

			MetaData.Core.Utils.AddNode(root, "ENTRY", ENTRY);

			// Written only once a deletion time has been set; the constructor's MinValue keeps
			// live contracts from carrying the element.
			if (DATE_DELETED != DateTime.MinValue)
				MetaData.Core.Utils.AddNode(root, "DATE_DELETED", DATE_DELETED);

			MetaData.Core.Utils.AddNode(root, "REQ_AMOUNT", REQ_AMOUNT);
			MetaData.Core.Utils.AddNode(root, "CHECK_SUM", CHECK_SUM);

			// Skipped when the value is null, empty or only whitespace; for example "  " trims to
			// empty and is dropped. A non-blank value is passed as is, untrimmed.
			if (FUNDING_SOURCE != null && !String.IsNullOrEmpty(FUNDING_SOURCE.Trim()))
				MetaData.Core.Utils.AddNode(root, "FUNDING_SOURCE", FUNDING_SOURCE);

			if (CONTRACTOR_CODE != null && !String.IsNullOrEmpty(CONTRACTOR_CODE.Trim()))
				MetaData.Core.Utils.AddNode(root, "CONTRACTOR_CODE", CONTRACTOR_CODE);

			// The modifying user comes from the current security context, not from this object, so
			// Context and User must both be non-null when ToXml runs.
			MetaData.Core.Utils.AddNode(root, "ID_USER_MODIFIED", MetaData.Client.SecurityContextEx.Context.User.Id_user_global);

			// Bounded by SqlDateTime's range with strict comparisons. The default
			// DateTime.MinValue lies below the lower bound and is dropped, and a value exactly
			// equal to either bound is dropped as well.
			if ((DateTime)System.Data.SqlTypes.SqlDateTime.MinValue < DATE_CONTRACTS && DATE_CONTRACTS < (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
				MetaData.Core.Utils.AddNode(root, "DATE_CONTRACTS", DATE_CONTRACTS);

			// Null is folded to empty before trimming, so null, empty and blank periods are all
			// omitted.
			if (!String.IsNullOrEmpty((PERIOD ?? String.Empty).Trim()))
				MetaData.Core.Utils.AddNode(root, "PERIOD", PERIOD);

			MetaData.Core.Utils.AddNode(root, "PLAN_TYPE", PLAN_TYPE);
			// Other booleans go to AddNode unchanged, but BALANCE is converted to the integer 1 or
			// 0 first.
			MetaData.Core.Utils.AddNode(root, "BALANCE", BALANCE ? 1 : 0);
			// Ordinal match on TYPE: "SUPPLY" writes DAYS_TREATMENT, while "supply", null or any
			// other value writes 0.
			MetaData.Core.Utils.AddNode(root, "DAYS_TREATMENT", TYPE == "SUPPLY" ? DAYS_TREATMENT : 0);
			MetaData.Core.Utils.AddNode(root, "PERCENT_SERVICE", PERCENT);
			MetaData.Core.Utils.AddNode(root, "LOT_NUM", LOT_NUM);
			MetaData.Core.Utils.AddNode(root, "PROTOKOL", PROTOKOL);

			// Uses the same strict SQL-range filter as DATE_CONTRACTS.
			if ((DateTime)System.Data.SqlTypes.SqlDateTime.MinValue < PROTOKOL_DATE && PROTOKOL_DATE < (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
				MetaData.Core.Utils.AddNode(root, "PROTOKOL_DATE", PROTOKOL_DATE);

			// Zero means no lot winner. Any nonzero id, negative ones included, is written.
			if (ID_CONTRACTOR_LOT_WINNER != 0)
				MetaData.Core.Utils.AddNode(root, "ID_CONTRACTOR_LOT_WINNER", ID_CONTRACTOR_LOT_WINNER);

			MetaData.Core.Utils.AddNode(root, "IS_DEFAULT", IS_DEFAULT);

			// NOTICE_NUM and NOTICE_DATE are written unconditionally, so an unset notice date goes
			// out as the default DateTime instead of being omitted.
			MetaData.Core.Utils.AddNode(root, "NOTICE_NUM", NOTICE_NUM);
			MetaData.Core.Utils.AddNode(root, "NOTICE_DATE", NOTICE_DATE);

			// An empty manager guid is left out, like the other optional guids.
			if (ID_MANAGER != Guid.Empty)
				MetaData.Core.Utils.AddNode(root, "ID_MANAGER", ID_MANAGER);

			MetaData.Core.Utils.AddNode(root, "IS_BONUS", IS_BONUS);

			MetaData.Core.Utils.AddNode(root, "CODE_SUPPLIER", CODE_SUPPLIER);

			// LOCK_DATE is written unconditionally, without the SQL range check applied to
			// DATE_CONTRACTS and PROTOKOL_DATE.
			MetaData.Core.Utils.AddNode(root, "LOCK_DATE", LOCK_DATE);

			MetaData.Core.Utils.AddNode(root, "LIMIT_DEBIT_DEBT", LIMIT_DEBIT_DEBT);
			MetaData.Core.Utils.AddNode(root, "LIMIT_DEBIT_DEBT_ACTIVE", LIMIT_DEBIT_DEBT_ACTIVE);

			MetaData.Core.Utils.AddNode(root, "DAYS_OF_INDIVIDUAL_DELAY", DAYS_OF_INDIVIDUAL_DELAY);
			MetaData.Core.Utils.AddNode(root, "TYPE_OF_INDIVIDUAL_DELAY", TYPE_OF_INDIVIDUAL_DELAY);
		}

        /// <summary>
        /// Row identity is the contract guid. RowId is the constant Int64.MinValue, so rows of this
        /// type can be told apart only by RowGuid.
        /// </summary>
        public Guid RowGuid
        {
            get { return this.ID_CONTRACTS_GLOBAL; }
        }

        public long RowId
        {
            get { return Int64.MinValue; }
        }

        /// <summary>
        /// Display text is NAME, which may be null.
        /// </summary>
        public string RowText
        {
            get { return this.NAME; }
        }
    }

    /// <summary>
    /// Read-side summary of one contract: display names, totals, and lists of its documents and
    /// goods. CHECK_SUM and TYPE_OF_DELAY are strings here, unlike the bool fields of the same
    /// names in CONTRACTS.
    /// </summary>
    public class CONTRACTS_COMPLETE_INFO
    {

        private Guid id_contracts_global;

        private string contracts_name;

        private string contractor_name;

        private string contracts_type;

        private DateTime start_date;

        private DateTime end_date;

        private string type_of_delay;

        private int days_of_delay;

        private string comment;

        private string task_program_name;

        private string fee_name;

        private string entity_name;

        private decimal req_sum;

        private decimal cur_sup_sum;

        private decimal cur_sel_sum;

        private decimal cur_cash_in_sum;

        private decimal cur_cash_out_sum;

        private string check_sum;

        public Guid ID_CONTRACTS_GLOBAL
        {
            get { return this.id_contracts_global; }
            set { this.id_contracts_global = value; }
        }

        public string CONTRACTS_NAME
        {
            get { return this.contracts_name; }
            set { this.contracts_name = value; }
        }

        public string CONTRACTOR_NAME
        {
            get { return this.contractor_name; }
            set { this.contractor_name = value; }
        }

        public string CONTRACTS_TYPE
        {
            get { return this.contracts_type; }
            set { this.contracts_type = value; }
        }

        public DateTime START_DATE
        {
            get { return this.start_date; }
            set { this.start_date = value; }
        }

        public DateTime END_DATE
        {
            get { return this.end_date; }
            set { this.end_date = value; }
        }

        public string TYPE_OF_DELAY
        {
            get { return this.type_of_delay; }
            set { this.type_of_delay = value; }
        }

        public int DAYS_OF_DELAY
        {
            get { return this.days_of_delay; }
            set { this.days_of_delay = value; }
        }

        public string COMMENT
        {
            get { return this.comment; }
            set { this.comment = value; }
        }

        public string TASK_PROGRAM_NAME
        {
            get { return this.task_program_name; }
            set { this.task_program_name = value; }
        }

        public string FEE_NAME
        {
            get { return this.fee_name; }
            set { this.fee_name = value; }
        }

        public string ENTITY_NAME
        {
            get { return this.entity_name; }
            set { this.entity_name = value; }
        }

        public decimal REQ_SUM
        {
            get { return this.req_sum; }
            set { this.req_sum = value; }
        }

        public decimal CUR_SUP_SUM
        {
            get { return this.cur_sup_sum; }
            set { this.cur_sup_sum = value; }
        }

        public decimal CUR_SEL_SUM
        {
            get { return this.cur_sel_sum; }
            set { this.cur_sel_sum = value; }
        }

        public decimal CUR_CASH_IN_SUM
        {
            get { return this.cur_cash_in_sum; }
            set { this.cur_cash_in_sum = value; }
        }

        public decimal CUR_CASH_OUT_SUM
        {
            get { return this.cur_cash_out_sum; }
            set { this.cur_cash_out_sum = value; }
        }

        public string CHECK_SUM
        {
            get { return this.check_sum; }
            set { this.check_sum = value; }
        }

        /// <summary>
        /// Getter-only: callers fill the list created with the object, so DOCS and GOODS are never
        /// null but can't be replaced from outside.
        /// </summary>
        public System.Collections.Generic.List<CONTRACTS_DOCUMENTS_COMPLETE_INFO> DOCS
        {
            get { return this.docs; }
        }

        public System.Collections.Generic.List<CONTRACTS_GOODS_COMLETE_INFO> GOODS
        {
            get { return this.goods; }
        }

        /// <summary>
        /// Initialized with the object, so the DOCS and GOODS getters always return an existing
        /// list.
        /// </summary>
        private System.Collections.Generic.List<CONTRACTS_DOCUMENTS_COMPLETE_INFO> docs =
            new System.Collections.Generic.List<CONTRACTS_DOCUMENTS_COMPLETE_INFO>();

        private System.Collections.Generic.List<CONTRACTS_GOODS_COMLETE_INFO> goods =
            new System.Collections.Generic.List<CONTRACTS_GOODS_COMLETE_INFO>();
    }

    /// <summary>
    /// Delivery entry for a contract. It is serialized with LINQ to XML rather than through
    /// AddNode.
    /// </summary>
    public class CONTRACTS_DELIVERY
    {
        public Guid ID_CONTRACTS_DELIVERY_GLOBAL { get; set; }
        public Guid ID_CONTRACTS_GLOBAL { get; set; }
        public string NAME { get; set; }
        public long ID_CONTRACTOR { get; set; }
        public Guid ID_CONTRACTOR_GLOBAL { get; set; }
        public string CONTRACTOR_NAME { get; set; }
        public System.DateTime DATE_FROM { get; set; }
        public System.DateTime DATE_TO { get; set; }

        public System.Xml.Linq.XDocument ToXDocument()
        {
            // Wraps the single CONTRACTS_DELIVERY element in an XML root element, giving the shape
            // XML > CONTRACTS_DELIVERY > fields.
            return new System.Xml.Linq.XDocument(new System.Xml.Linq.XElement("XML", ToXElement()));
        }

        public System.Xml.Linq.XElement ToXElement()
        {
            // ID_CONTRACTOR and CONTRACTOR_NAME are not written. A null NAME yields an empty NAME
            // element, because XElement ignores null content, and the dates are written through
            // XmlConvert. ITEMS holds one child per entry in Items, produced by that item's ToXml;
            // with no items it is an empty ITEMS element.
            var result = new System.Xml.Linq.XElement("CONTRACTS_DELIVERY",
                new System.Xml.Linq.XElement("ID_CONTRACTS_DELIVERY_GLOBAL", ID_CONTRACTS_DELIVERY_GLOBAL),
                new System.Xml.Linq.XElement("ID_CONTRACTS_GLOBAL", ID_CONTRACTS_GLOBAL),
                new System.Xml.Linq.XElement("NAME", NAME),
                new System.Xml.Linq.XElement("ID_CONTRACTOR_GLOBAL", ID_CONTRACTOR_GLOBAL),
                new System.Xml.Linq.XElement("DATE_FROM", DATE_FROM),
                new System.Xml.Linq.XElement("DATE_TO", DATE_TO),
                new System.Xml.Linq.XElement("ITEMS", Items.Select(i => i.ToXml()))
                );
            return result;
        }

        /// <summary>
        /// Created in the constructor and replaceable only inside this class, so callers add to
        /// this one list and it is never null.
        /// </summary>
        public List<CONTRACTS_DELIVERY_ITEM> Items { get; private set; }

        public override string ToString()
        {
            // A null NAME prints as empty text, so the result always has both labels.
            return String.Format("ID: {0} NAME: {1}", ID_CONTRACTS_DELIVERY_GLOBAL, NAME ?? String.Empty);
        }

        public CONTRACTS_DELIVERY()
        {
            Items = new List<CONTRACTS_DELIVERY_ITEM>();
        }
    }

    /// <summary>
    /// One goods line of a delivery. GOODS_NAME is used by ToString only and is left out of ToXml.
    /// </summary>
    public class CONTRACTS_DELIVERY_ITEM
    {
        public Guid ID_CONTRACTS_DELIVERY_GLOBAL { get; set; }
        public long ID_GOODS { get; set; }
        public int QUANTITY { get; set; }
        public string GOODS_NAME { get; set; }
        public Guid ID_CONTRACTS_GOODS_GLOBAL { get; set; }

        /// <summary>
        /// Builds the element that the parent places under ITEMS. QUANTITY is an int here, unlike
        /// the decimal quantities of CONTRACTS_GOODS.
        /// </summary>
        public System.Xml.Linq.XElement ToXml()
        {
            var result = new System.Xml.Linq.XElement("CONTRACTS_DELIVERY_ITEM",
                new System.Xml.Linq.XElement("ID_CONTRACTS_DELIVERY_GLOBAL", ID_CONTRACTS_DELIVERY_GLOBAL),
                new System.Xml.Linq.XElement("ID_GOODS", ID_GOODS),
                new System.Xml.Linq.XElement("QUANTITY", QUANTITY),
                new System.Xml.Linq.XElement("ID_CONTRACTS_GOODS_GLOBAL", ID_CONTRACTS_GOODS_GLOBAL)
                );
            return result;
        }

        public override string ToString()
        {
            // For example, GOODS_NAME "Item" and QUANTITY 5 give "NAME: Item 5"; a null name gives
            // "NAME:  5".
            return String.Format("NAME: {0} {1}", GOODS_NAME, QUANTITY);
        }
    }

    /// <summary>
    /// Row of CONTRACTS_COMPLETE_INFO.DOCS: one document with its type, name, date, SUP_SUM and
    /// SEL_SUM.
    /// </summary>
    public class CONTRACTS_DOCUMENTS_COMPLETE_INFO : ralraRex.MetaData.Core.MetaGe.ITableEditorItem
    {

        private Guid id_document;

        private string document_type;

        private string document_name;

        private System.DateTime document_date;

        private decimal sup_sum;

        private decimal sel_sum;

        public Guid ID_DOCUMENT
        {
            get { return this.id_document; }
            set { this.id_document = value; }
        }


        public string DOCUMENT_TYPE
        {
            get { return this.document_type; }
            set { this.document_type = value; }
        }


        public string DOCUMENT_NAME
        {
            get { return this.document_name; }
            set { this.document_name = value; }
        }


        public System.DateTime DOCUMENT_DATE
        {
            get { return this.document_date; }
            set { this.document_date = value; }
        }


        public decimal SUP_SUM
        {
            get { return this.sup_sum; }
            set { this.sup_sum = value; }
        }


        public decimal SEL_SUM
        {
            get { return this.sel_sum; }
            set { this.sel_sum = value; }
        }
    }

    /// <summary>
    /// Goods line belonging to a contract through ID_CONTRACTS_GLOBAL. It is serialized by ToXml
    /// and copied by Clone.
    /// </summary>
    public class CONTRACTS_GOODS : ralraRex.CommonEx.Base.ObjectController.IBusinessObject, IContractsXML
    {

        private Guid id_contracts_goods_global;

        private Guid id_contracts_global;

        private long id_goods;

        private decimal quantity;

        private decimal price;

        private DateTime date_deleted;

        private decimal quantity_move;

        private decimal quantity_sub;

        private bool is_trade_name;

        private string goods_name;

        private string spec_name;

        private string spec_producer;

        private string spec_unit;

        private long id_contractor;

        private Guid id_parent;

        public bool IS_TRADE_NAME
        {
            get { return this.is_trade_name; }
            set { this.is_trade_name = value; }
        }

        /// <summary>
        /// Ids, QUANTITY and PRICE are written only when set, meaning a guid other than Empty or a
        /// number above zero. So QUANTITY 0 or -1 produces no QUANTITY element at all, which is not
        /// the same as writing 0.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            if (ID_CONTRACTS_GOODS_GLOBAL != Guid.Empty)
                MetaData.Core.Utils.AddNode(root, "ID_CONTRACTS_GOODS_GLOBAL", ID_CONTRACTS_GOODS_GLOBAL);

            if (ID_CONTRACTS_GLOBAL != Guid.Empty)
                MetaData.Core.Utils.AddNode(root, "ID_CONTRACTS_GLOBAL", ID_CONTRACTS_GLOBAL);

            if (ID_GOODS > 0)
                MetaData.Core.Utils.AddNode(root, "ID_GOODS", ID_GOODS);

            if (QUANTITY > 0)
                MetaData.Core.Utils.AddNode(root, "QUANTITY", QUANTITY);

            if (PRICE > 0)
                MetaData.Core.Utils.AddNode(root, "PRICE", PRICE);

            // Uses the strict SqlDateTime range check, so the default date and the exact bounds
            // are both omitted.
            if ((DateTime)System.Data.SqlTypes.SqlDateTime.MinValue < DATE_DELETED &&
                DATE_DELETED < (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
                MetaData.Core.Utils.AddNode(root, "DATE_DELETED", DATE_DELETED);

            // Taken from the current security context, as in CONTRACTS.ToXml, so that context must
            // have a user.
            MetaData.Core.Utils.AddNode(root, "ID_USER_MODIFIED", MetaData.Client.SecurityContextEx.Context.User.Id_user_global);

            // IS_TRADE_NAME goes out as 1 or 0. The SPEC_* strings and ID_CONTRACTOR follow
            // unconditionally, even when null or zero.
            MetaData.Core.Utils.AddNode(root, "IS_TRADE_NAME", IS_TRADE_NAME ? 1 : 0);
            MetaData.Core.Utils.AddNode(root, "SPEC_NAME", SPEC_NAME);
            MetaData.Core.Utils.AddNode(root, "SPEC_PRODUCER", SPEC_PRODUCER);
            MetaData.Core.Utils.AddNode(root, "SPEC_UNIT", SPEC_UNIT);
            MetaData.Core.Utils.AddNode(root, "ID_CONTRACTOR", ID_CONTRACTOR);

            // ID_PARENT is omitted when empty, so only lines that have a parent carry it.
            if(ID_PARENT != Guid.Empty)
                MetaData.Core.Utils.AddNode(root, "ID_PARENT", ID_PARENT);
        }

        public Guid ID_CONTRACTS_GOODS_GLOBAL
        {
            get { return this.id_contracts_goods_global; }
            set { this.id_contracts_goods_global = value; }
        }

        public Guid ID_CONTRACTS_GLOBAL
        {
            get { return this.id_contracts_global; }
            set { this.id_contracts_global = value; }
        }
		
        public long ID_GOODS
        {
            get { return this.id_goods; }
            set { this.id_goods = value; }
        }

        public decimal QUANTITY
        {
            get { return this.quantity; }
            set { this.quantity = value; }
        }

        public decimal PRICE
        {
            get { return this.price; }
            set { this.price = value; }
        }

        public DateTime DATE_DELETED
        {
            get { return this.date_deleted; }
            set { this.date_deleted = value; }
        }

        /// <summary>
        /// QUANTITY_MOVE, QUANTITY_SUB and GOODS_NAME are held in memory and copied by Clone, but
        /// ToXml does not write them.
        /// </summary>
        public decimal QUANTITY_MOVE
        {
            get { return this.quantity_move; }
            set { this.quantity_move = value; }
        }

        public decimal QUANTITY_SUB
        {
            get { return this.quantity_sub; }
            set { this.quantity_sub = value; }
        }

        public string GOODS_NAME
        {
            get { return this.goods_name; }
            set { this.goods_name = value; }
        }

        public string SPEC_NAME
        {
            get { return this.spec_name; }
            set { this.spec_name = value; }
        }

        public string SPEC_PRODUCER
        {
            get { return this.spec_producer; }
            set { this.spec_producer = value; }
        }

        public string SPEC_UNIT
        {
            get { return this.spec_unit; }
            set { this.spec_unit = value; }
        }

        public long ID_CONTRACTOR
        {
            get { return this.id_contractor; }
            set { this.id_contractor = value; }
        }

        public Guid ID_PARENT
        {
            get { return this.id_parent; }
            set { this.id_parent = value; }
        }

        /// <summary>
        /// Identity is the goods-line guid; as in CONTRACTS, RowId is always Int64.MinValue.
        /// </summary>
        public Guid RowGuid
        {
            get { return this.ID_CONTRACTS_GOODS_GLOBAL; }
        }

        public long RowId
        {
            get { return Int64.MinValue; }
        }

        public string RowText
        {
            // Always empty; these rows have no display text of their own.
            get { return String.Empty; }
        }

        /// <summary>
        /// Copies all fifteen backing values. Each is a value type or an immutable string, so the
        /// copy shares nothing mutable with the original. It keeps the same
        /// ID_CONTRACTS_GOODS_GLOBAL, so adding both to one CONTRACTS_WITH_GOODS makes
        /// MakeGoodsDict throw on the duplicate key.
        /// </summary>
        public CONTRACTS_GOODS Clone()
        {
            return new CONTRACTS_GOODS
            {
                DATE_DELETED = this.DATE_DELETED,
                GOODS_NAME = this.GOODS_NAME,
                ID_CONTRACTOR = this.ID_CONTRACTOR,
                ID_CONTRACTS_GLOBAL = this.ID_CONTRACTS_GLOBAL,
                ID_CONTRACTS_GOODS_GLOBAL = this.ID_CONTRACTS_GOODS_GLOBAL,
                ID_GOODS = this.ID_GOODS,
                IS_TRADE_NAME = this.IS_TRADE_NAME,
                PRICE = this.PRICE,
                QUANTITY = this.QUANTITY,
                QUANTITY_MOVE = this.QUANTITY_MOVE,
                QUANTITY_SUB = this.QUANTITY_SUB,
                SPEC_NAME = this.SPEC_NAME,
                SPEC_PRODUCER = this.SPEC_PRODUCER,
                SPEC_UNIT = this.SPEC_UNIT,
                ID_PARENT = this.ID_PARENT
            };
        }
    }

    /// <summary>
    /// Row of CONTRACTS_COMPLETE_INFO.GOODS: one goods line with its required, bought and sold
    /// quantities and its price.
    /// </summary>
    public class CONTRACTS_GOODS_COMLETE_INFO : ralraRex.MetaData.Core.MetaGe.ITableEditorItem
    {

        private Guid id_contracts_goods;

        private string goods_name;

        private decimal req_quantity;

        private decimal price;

        private decimal bought_quantity;

        private decimal sold_quantity;


        public Guid ID_CONTRACTS_GOODS
        {
            get { return this.id_contracts_goods; }
            set { this.id_contracts_goods = value; }
        }


        public string GOODS_NAME
        {
            get { return this.goods_name; }
            set { this.goods_name = value; }
        }


        public decimal REQ_QUANTITY
        {
            get { return this.req_quantity; }
            set { this.req_quantity = value; }
        }


        public decimal PRICE
        {
            get { return this.price; }
            set { this.price = value; }
        }


        public decimal BOUGHT_QUANTITY
        {
            get { return this.bought_quantity; }
            set { this.bought_quantity = value; }
        }


        public decimal SOLD_QUANTITY
        {
            get { return this.sold_quantity; }
            set { this.sold_quantity = value; }
        }
    }

    /// <summary>
    /// Pairs a goods id with a contract guid. PRICE and QUANTITY stay zero until set, even after
    /// the two-argument constructor.
    /// </summary>
    public class CONTRACTS_INFO
    {
        public CONTRACTS_INFO()
        {
        }

        public CONTRACTS_INFO(long id_goods, Guid id_contracts_global)
        {
            ID_GOODS = id_goods;
            ID_CONTRACTS_GLOBAL = id_contracts_global;
        }

        private long id_goods;

        private Guid id_contracts_global;

        private decimal price;

        private decimal quantity;

        public long ID_GOODS
        {
            get { return this.id_goods; }
            set { this.id_goods = value; }
        }


        public Guid ID_CONTRACTS_GLOBAL
        {
            get { return this.id_contracts_global; }
            set { this.id_contracts_global = value; }
        }


        public decimal PRICE
        {
            get { return this.price; }
            set { this.price = value; }
        }


        public decimal QUANTITY
        {
            get { return this.quantity; }
            set { this.quantity = value; }
        }
    }

    /// <summary>
    /// One monthly amount for a contract, keyed by its own guid and the first day of the month.
    /// </summary>
    public class CONTRACTS_MONTH_SUM : ralraRex.CommonEx.Base.ObjectController.IBusinessObject, IContractsXML
	{
		private Guid id_contracts_month_sum_global;
		private Guid id_contracts_global;
		private DateTime month_first_day;
		private decimal month_sum;
		private DateTime date_deleted;

		/// <summary>
		/// Unlike the other writers, this one sends both ids and the month fields even when they
		/// are empty or default.
		/// </summary>
		public void ToXml(System.Xml.XmlNode root)
		{
			MetaData.Core.Utils.AddNode(root, "ID_CONTRACTS_MONTH_SUM_GLOBAL", ID_CONTRACTS_MONTH_SUM_GLOBAL);
			MetaData.Core.Utils.AddNode(root, "ID_CONTRACTS_GLOBAL", ID_CONTRACTS_GLOBAL);
			MetaData.Core.Utils.AddNode(root, "MONTH_FIRST_DAY", MONTH_FIRST_DAY);
			MetaData.Core.Utils.AddNode(root, "MONTH_SUM", MONTH_SUM);
			// Any DATE_DELETED after DateTime.MinValue is written. There is no SqlDateTime range
			// check here, unlike in CONTRACTS and CONTRACTS_GOODS.
			if (DATE_DELETED > System.DateTime.MinValue)
				MetaData.Core.Utils.AddNode(root, "DATE_DELETED", DATE_DELETED);
		}

		public Guid ID_CONTRACTS_MONTH_SUM_GLOBAL
		{
			get { return this.id_contracts_month_sum_global; }
			set { this.id_contracts_month_sum_global = value; }
		}

		public Guid ID_CONTRACTS_GLOBAL
		{
			get { return this.id_contracts_global; }
			set { this.id_contracts_global = value; }
		}
		
        public DateTime MONTH_FIRST_DAY
		{
			get { return this.month_first_day; }
			set { this.month_first_day = value; }
		}
		
        public decimal MONTH_SUM
		{
			get { return this.month_sum; }
			set { this.month_sum = value; }
		}
		
        public DateTime DATE_DELETED
		{
			get { return this.date_deleted; }
			set { this.date_deleted = value; }
		}

        public Guid RowGuid
        {
            get { return this.ID_CONTRACTS_MONTH_SUM_GLOBAL; }
        }

        public long RowId
        {
            get { return Int64.MinValue; }
        }

        public string RowText
        {
            // "Y" is the year-month pattern of the current culture. The day is dropped, so all
            // rows within one month show the same text, and the wording changes with the culture.
            get { return this.MONTH_FIRST_DAY.ToString("Y"); }
        }
	}

    /// <summary>
    /// Contract header together with its goods lines. Goods is the list callers fill; GoodsDict is
    /// an index by ID_CONTRACTS_GOODS_GLOBAL that does not follow the list on its own.
    /// </summary>
    public class CONTRACTS_WITH_GOODS : CONTRACTS
    {
        public List<CONTRACTS_GOODS> Goods
        {
            get { return goods; }
        }

        public Dictionary<Guid, CONTRACTS_GOODS> GoodsDict
        {
            get { return goodsDict; }
        }

        /// <summary>
        /// Both collections are fixed at construction; only their contents change.
        /// </summary>
        readonly List<CONTRACTS_GOODS> goods = new List<CONTRACTS_GOODS>();
        readonly Dictionary<Guid, CONTRACTS_GOODS> goodsDict = new Dictionary<Guid, CONTRACTS_GOODS>();

        /// <summary>
        /// создание каталога товаров темы
        /// </summary>
        public void MakeGoodsDict()
        {
            // Clearing first lets the rebuild run any number of times. Call it again after each
            // change to Goods, or lookups will miss or return stale lines.
            goodsDict.Clear();
            // Dictionary.Add throws ArgumentException on a repeated key, for example two unsaved
            // goods both holding Guid.Empty. The dictionary is then left partly filled.
            foreach (var good in Goods)
                goodsDict.Add(good.ID_CONTRACTS_GOODS_GLOBAL, good);
        }
    }
    /// <summary>
    /// Pairs a guid with a string code. The constructor sets both, and both stay publicly settable
    /// afterwards.
    /// </summary>
    public class EsToGoods
    {
        public EsToGoods(Guid idEs, string code)
        {
            this.IdEs = idEs;
            this.Code = code;
        }

        public Guid IdEs { get; set; }
        public string Code { get; set; }
    }
}
