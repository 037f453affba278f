/*
 * Holds one order header, fills it from SQL result rows and writes it into XML nodes, in a full
 * form and a shorter refusal form. Order lines live in a validatable list whose validation events
 * are forwarded to an optional handler. The class also exposes the header through the
 * contract-document interface. There it reports itself as a price-list document with no payer or
 * supplier, and its lines are exposed as generic contract items.
 */
namespace ralraRex.PriceList.PriceList.BusinessObjects
{
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.CommonEx.Base.Validation;
    using ralraRex.Contracts.Client;
    using ralraRex.MetaData.Core;
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Xml;

    public class ORDERS : IBusinessObject, IContractsDoc
    {
        /// <summary>
        /// Optional subscriber for line validation; it can be attached at any time after
        /// construction, because each event is looked up when it fires.
        /// </summary>
        public ValidationHandler ValidateItem;

        public ORDERS()
        {
            // Wires the list's validation to OnValidateItem, so line validation reaches whatever
            // handler ValidateItem holds at that moment.
            Items = new ValidatableList<ORDER_ITEM>(new ValidationHandler(OnValidateItem));
        }

        public long ID_CONTRACTOR { get; set; }

        public long ID_STORE { get; set; }

        public Guid ID_CONTRACTS_GLOBAL { get; set; }

        public string MNEMOCODE { get; set; }

        public string DOC_STATE { get; set; }

        public Guid ID_ORDER_GLOBAL { get; set; }

        public Guid ID_PRICE_LIST { get; set; }

        public string ID_CODE_C { get; set; }

        public string DOC_NUM { get; set; }

        public DateTime DOC_DATE { get; set; }

        public decimal TOTAL_SUM { get; set; }

        public string ID_CODE_P { get; set; }

        public string COMMENT { get; set; }

        public DateTime DATE_PL { get; set; }

        public Guid ID_PRICE_LIST_TYPE { get; set; }

        public string IMPORT_KEY { get; set; }

        /// <summary>
        /// The row identity comes from the global order id, and the display text from the document
        /// number.
        /// </summary>
        public Guid RowGuid
        {
            get { return this.ID_ORDER_GLOBAL; }
        }

        public long RowId
        {
            // There is no numeric key for an order, so the row id is always 0.
            get { return 0; }
        }

        public string RowText
        {
            get { return this.DOC_NUM; }
        }

        /// <summary>
        /// Reads every mapped column by name, so each one, from ID_PRICE_LIST through
        /// TYPE_PRICE_SALE, must be present in the result set. The Utils getters convert each raw
        /// value to the property's type.
        /// </summary>
        public void FromDataReader(SqlDataReader reader)
        {
            this.ID_PRICE_LIST = Utils.GetGuid(reader["ID_PRICE_LIST"]);
            this.ID_CODE_C = Utils.GetString(reader["ID_CODE_C"]);
            this.DOC_NUM = Utils.GetString(reader["DOC_NUM"]);
            this.DOC_DATE = Utils.GetDate(reader["DOC_DATE"]);
            this.TOTAL_SUM = Utils.GetDecimal(reader["TOTAL_SUM"]);
            this.ID_CODE_P = Utils.GetString(reader["ID_CODE_P"]);
            this.COMMENT = Utils.GetString(reader["COMMENT"]);
            this.ID_ORDER_GLOBAL = Utils.GetGuid(reader["ID_ORDER_GLOBAL"]);
            this.DATE_PL = Utils.GetDate(reader["DATE_PL"]);
            this.ID_CONTRACTOR = Utils.GetLong(reader["ID_CONTRACTOR"]);
            this.ID_STORE = Utils.GetLong(reader["ID_STORE"]);
            this.MNEMOCODE = Utils.GetString(reader["MNEMOCODE"]);
            this.ID_CONTRACTS_GLOBAL = Utils.GetGuid(reader["ID_CONTRACTS_GLOBAL"]);
            this.DOC_STATE = Utils.GetString(reader["DOC_STATE"]);
            this.ID_PRICE_LIST_TYPE = Utils.GetGuid(reader["ID_PRICE_LIST_TYPE"]);
            this.IMPORT_KEY = Utils.GetString(reader["IMPORT_KEY"]);
            this.DATE_PAYMENT = Utils.GetDate(reader["DATE_PAYMENT"]);
            this.DATE_SHIPPING = Utils.GetDate(reader["DATE_SHIPPING"]);
            this.PRICE_SALE = Utils.GetString(reader["PRICE_SALE"]);
            this.TYPE_PRICE_SALE = Utils.GetString(reader["TYPE_PRICE_SALE"]);
        }

        /// <summary>
        /// Reads only the five columns that ToXmlRefusal writes, so a refusal query can return a
        /// narrower result set.
        /// </summary>
        public void FromDataReaderRefusal(SqlDataReader reader)
        {
            this.ID_ORDER_GLOBAL = Utils.GetGuid(reader["ID_ORDER_GLOBAL"]);
            this.ID_CODE_C = Utils.GetString(reader["ID_CODE_C"]);
            this.DOC_DATE = Utils.GetDate(reader["DOC_DATE"]);
            this.DOC_NUM = Utils.GetString(reader["DOC_NUM"]);
            this.TOTAL_SUM = Utils.GetDecimal(reader["TOTAL_SUM"]);
        }

        private void OnValidateItem(object sender, ValidationArgs e)
        {
            // When no handler is attached, line validation events are dropped without effect.
            if (this.ValidateItem != null)
            {
                this.ValidateItem(sender, e);
            }
        }

        /// <summary>
        /// Writes only meaningful values. Empty Guids, DateTime.MinValue dates and null or
        /// whitespace-only strings are skipped, so a COMMENT of "  " trims to "" and produces no
        /// node. TOTAL_SUM is the exception and is always written, even when it is 0. The global
        /// order id is written under the element name ID_ORDER.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            if (this.ID_ORDER_GLOBAL != Guid.Empty)
            {
                Utils.AddNode(root, "ID_ORDER", this.ID_ORDER_GLOBAL);
            }
            if (this.ID_PRICE_LIST != Guid.Empty)
            {
                Utils.AddNode(root, "ID_PRICE_LIST", this.ID_PRICE_LIST);
            }
            if (!((this.ID_CODE_C == null) || string.IsNullOrEmpty(this.ID_CODE_C.Trim())))
            {
                Utils.AddNode(root, "ID_CODE_C", this.ID_CODE_C);
            }
            if (!((this.DOC_NUM == null) || string.IsNullOrEmpty(this.DOC_NUM.Trim())))
            {
                Utils.AddNode(root, "DOC_NUM", this.DOC_NUM);
            }
            if (this.DOC_DATE != DateTime.MinValue)
            {
                Utils.AddNode(root, "DOC_DATE", this.DOC_DATE);
            }
            Utils.AddNode(root, "TOTAL_SUM", this.TOTAL_SUM);
            if (!((this.ID_CODE_P == null) || string.IsNullOrEmpty(this.ID_CODE_P.Trim())))
            {
                Utils.AddNode(root, "ID_CODE_P", this.ID_CODE_P);
            }
            if (!((this.COMMENT == null) || string.IsNullOrEmpty(this.COMMENT.Trim())))
            {
                Utils.AddNode(root, "COMMENT", this.COMMENT);
            }
            if (this.DATE_PL != DateTime.MinValue)
            {
                Utils.AddNode(root, "DATE_PL", this.DATE_PL);
            }
            if (this.ID_CONTRACTS_GLOBAL != Guid.Empty)
            {
                Utils.AddNode(root, "ID_CONTRACTS_GLOBAL", this.ID_CONTRACTS_GLOBAL);
            }
        }

        /// <summary>
        /// Writes the refusal layout, which uses different element names: the client code goes out
        /// as KOD_CLIENT and the total as TOTAL_PRICE.
        /// </summary>
        public void ToXmlRefusal(XmlNode root)
        {
            if (!((this.ID_CODE_C == null) || string.IsNullOrEmpty(this.ID_CODE_C.Trim())))
            {
                Utils.AddNode(root, "KOD_CLIENT", this.ID_CODE_C);
            }
            if (!((this.DOC_NUM == null) || string.IsNullOrEmpty(this.DOC_NUM.Trim())))
            {
                Utils.AddNode(root, "DOC_NUM", this.DOC_NUM);
            }
            // One DOC_DATE value is split into two nodes, a date formatted yyyy-MM-dd and a time
            // formatted HH:mm:ss. Both nodes are left out together when the date is unset.
            if (this.DOC_DATE != DateTime.MinValue)
            {
                Utils.AddNode(root, "DOC_DATE", string.Format("{0:yyyy-MM-dd}", this.DOC_DATE));
                Utils.AddNode(root, "DOC_TIME", string.Format("{0:HH:mm:ss}", this.DOC_DATE));
            }
            // The total is written unconditionally, in the same way as in ToXml.
            Utils.AddNode(root, "TOTAL_PRICE", this.TOTAL_SUM);
            if (this.ID_ORDER_GLOBAL != Guid.Empty)
            {
                Utils.AddNode(root, "ID_ORDER_GLOBAL", this.ID_ORDER_GLOBAL);
            }
        }

        public DateTime DocDate
        {
            get { return this.DOC_DATE; }
        }

        public ContractsDocumentType DocumentType
        {
            // The document type is fixed, whatever the order's contents are.
            get { return ContractsDocumentType.PriceList; }
        }

        public long IdConsignee
        {
            // The contractor is reported as the consignee for contract checks.
            get { return this.ID_CONTRACTOR; }
        }

        long IContractsDoc.IdPayer
        {
            // Payer and supplier are implemented explicitly and are always 0, so they are visible
            // only through the interface.
            get { return 0; }
        }

        public long IdStore
        {
            get { return this.ID_STORE; }
        }

        long IContractsDoc.IdSupplier
        {
            get { return 0; }
        }

        public ValidatableList<ORDER_ITEM> Items { get; private set; }

        List<IContractsGoodsDocItem> IContractsDoc.Items
        {
            // Builds a list through ConvertAll on each access, viewing each ORDER_ITEM as an
            // IContractsGoodsDocItem.
            get { return Items.ConvertAll<IContractsGoodsDocItem>(item => item); }
        }

        public DateTime DATE_PAYMENT { get; set; }
        public DateTime DATE_SHIPPING { get; set; }
        public string PRICE_SALE { get; set; }
        public string TYPE_PRICE_SALE { get; set; }
    }
}
