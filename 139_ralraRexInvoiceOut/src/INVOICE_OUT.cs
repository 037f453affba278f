/*
 * Represents an outgoing goods invoice: a header of ids, dates, sums and flags plus a validatable
 * list of INVOICE_OUT_ITEM rows, presented to the contracts, request and reserve subsystems by
 * mapping its own fields onto their interfaces. Items enter through the constructor into a
 * ValidatableList whose validation callback forwards to the public ValidateItem handler. ToXml
 * writes the header, then each item with its request links, skipping unset optional values.
 * GetInvoiceOutChecksumData builds an order-independent text of header and items, which
 * GetChecksum hashes to an uppercase MD5 hex string. The Store property loads the store record
 * once and reloads it when ID_STORE changes.
 */
using System;
using System.Data.SqlTypes;
using System.Xml;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core;
using System.Collections.Generic;
using ralraRex.Request.BusinessObjects;
using ralraRex.Request.Client;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.Contracts.Client;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Server;
using System.Text;
using System.Security.Cryptography;
using System.Globalization;

namespace ralraRex.InvoiceOut
{
    /// <summary>
    ///     Накладная (отгрузка товаров)
    /// </summary>
    [Serializable]
    public class INVOICE_OUT : IContractsDoc, IRequestDoc, IReserveDoc
    {
        #region private members

        /// <summary>
        /// Key field of the invoice; stays 0 until assigned.
        /// </summary>
        private long id_invoice_out;
        /// <summary>
        /// Each new instance gets its own global id at construction; setting ID_INVOICE_OUT_GLOBAL
        /// replaces it.
        /// </summary>
        private Guid id_invoice_out_global = Guid.NewGuid();
        /// <summary>
        /// New invoices start in folder 1 unless ID_FOLDER is set.
        /// </summary>
        private long id_folder = 1;
        private long id_store;
        private long id_contractor_to;
        private bool is_cash;
        private long id_payer;
        private string mnemocode = "";
        /// <summary>
        /// Guid.Empty means no base document; ToXml omits ID_DOC_BASE_GLOBAL while it stays empty.
        /// </summary>
        private Guid id_doc_base_global = Guid.Empty;
        /// <summary>
        /// DATE and DOC_DATE default to the moment the object is constructed, so they are inside
        /// the SQL date range ToXml checks.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// New invoices start in state "SAVE".
        /// </summary>
        private string state = "SAVE";
        private DateTime doc_date = DateTime.Now;
        private string doc_num = "";
        private bool watch_request;
        private bool use_qty_res;
        private Guid id_price_list_type;
        private string price_list_type;
        /// <summary>
        /// Left as Guid.Empty unless set; ToXml writes ID_CONTRACTS_GLOBAL only when it is
        /// non-empty.
        /// </summary>
        private Guid id_contracts_global;
        private bool is_supplier;
        /// <summary>
        /// Raw database string behind both SHIPMENT_TYPE and the typed ShipmentType property.
        /// </summary>
        private string shipment_type;
        private long auth_num;
        private DateTime auth_date;
        private string auth_valid_period;


        private DateTime date_payment = DateTime.Now;
        /// <summary>
        /// date_pl and date_shipment default to DateTime.MinValue, which ToXml treats as unset and
        /// does not write.
        /// </summary>
        private DateTime date_pl;
        private DateTime date_shipment;
        /// <summary>
        /// These four dates are exposed as properties but are not written by ToXml.
        /// </summary>
        private DateTime med_date;
        private DateTime farm_date;
        private DateTime lic_date_2;
        private DateTime lic_date_3;
        private string comment = "";
        /// <summary>
        /// The four supplier and sale totals below carry EqualityIgnore on their properties; the
        /// two discount totals do not.
        /// </summary>
        private decimal svat_sup = 0.0m;
        private decimal sum_sup = 0.0m;
        private decimal svat_sal = 0.0m;
        private decimal sum_sal = 0.0m;
        private decimal vat_discount = 0.0m;
        private decimal sum_discount = 0.0m;
        private string base_document_name = string.Empty;

        #endregion

        #region public members

        public DateTime MED_DATE
        {
            get { return med_date; }
            set { med_date = value; }
        }
        public DateTime FARM_DATE
        {
            get { return farm_date; }
            set { farm_date = value; }
        }
        public DateTime LIC_DATE_2
        {
            get { return lic_date_2; }
            set { lic_date_2 = value; }
        }
        public DateTime LIC_DATE_3
        {
            get { return lic_date_3; }
            set { lic_date_3 = value; }
        }
        public DateTime DATE_SHIPMENT
        {
            get { return date_shipment; }
            set { date_shipment = value; }
        }

        /// <summary>
        /// ToXml writes TS only when it is non-zero, so the default 0 adds no node.
        /// </summary>
        public long TS
        {
            get { return ts; }
            set { ts = value; }
        }

        private long ts;

        #endregion

        #region Синхронизация

        /// <summary>
        /// Link to a request; ToXml writes ID_REQUEST only when it is not Guid.Empty.
        /// </summary>
        protected Guid id_request;

        [TableField]
        public Guid ID_REQUEST
        {
            get { return id_request; }
            set { id_request = value; }
        }

        #region IPersistableDocHeader Members

        #region xml

        /// <summary>
        /// Writes header fields, then items, then optional trailing fields under root;
        /// id_user_global is written as ID_USER_MODIFIED and also handed to every item's ToXml, and
        /// doc is only passed through to the items.
        /// </summary>
        public void ToXml(XmlDocument doc, XmlNode root, Guid id_user_global)
        {
            Utils.AddNode(root, "ID_INVOICE_OUT", ID_INVOICE_OUT);
            Utils.AddNode(root, "ID_INVOICE_OUT_GLOBAL", ID_INVOICE_OUT_GLOBAL);
            Utils.AddNode(root, "ID_FOLDER", ID_FOLDER);
            Utils.AddNode(root, "MNEMOCODE", MNEMOCODE);

            // The bounds are strict, so a DATE equal to either SqlDateTime limit, or a
            // DateTime.MinValue default below the lower limit, produces no DATE node.
            if (SqlDateTime.MinValue.Value < DATE && DATE < SqlDateTime.MaxValue.Value)
                Utils.AddNode(root, "DATE", DATE);
            Utils.AddNode(root, "STATE", STATE);
            if (SqlDateTime.MinValue.Value < DOC_DATE && DOC_DATE < SqlDateTime.MaxValue.Value)
                Utils.AddNode(root, "DOC_DATE", DOC_DATE);
            Utils.AddNode(root, "DOC_NUM", DOC_NUM);
            Utils.AddNode(root, "ID_STORE", ID_STORE);
            Utils.AddNode(root, "ID_CONTRACTOR_TO", ID_CONTRACTOR_TO);
            Utils.AddNode(root, "IS_CASH", IS_CASH);
            Utils.AddNode(root, "ID_PAYER", ID_PAYER);
            if (SqlDateTime.MinValue.Value < DATE_PAYMENT && DATE_PAYMENT < SqlDateTime.MaxValue.Value)
                Utils.AddNode(root, "DATE_PAYMENT", DATE_PAYMENT);
            Utils.AddNode(root, "COMMENT", COMMENT);
            var userGlobalId = id_user_global;
            Utils.AddNode(root, "ID_USER_MODIFIED", userGlobalId);
            Utils.AddNode(root, "SVAT_SUP", SVAT_SUP);
            Utils.AddNode(root, "SUM_SUP", SUM_SUP);
            Utils.AddNode(root, "SVAT_SAL", SVAT_SAL);
            Utils.AddNode(root, "SUM_SAL", SUM_SAL);
            Utils.AddNode(root, "VAT_DISCOUNT", VAT_DISCOUNT);
            Utils.AddNode(root, "SUM_DISCOUNT", SUM_DISCOUNT);
            Utils.AddNode(root, "BASE_DOCUMENT_NAME", BASE_DOCUMENT_NAME);
            Utils.AddNode(root, "WATCH_REQUEST", WATCH_REQUEST);
            Utils.AddNode(root, "USE_QTY_RES", USE_QTY_RES);
            Utils.AddNode(root, "ID_PRICE_LIST_TYPE", ID_PRICE_LIST_TYPE);
            Utils.AddNode(root, "IS_SUPPLIER", IS_SUPPLIER);
            Utils.AddNode(root, "SHIPMENT_TYPE", SHIPMENT_TYPE);
            Utils.AddNode(root, "AUTH_NUM", AUTH_NUM);
            // AUTH_DATE has no range check, so its default value is written too.
            Utils.AddNode(root, "AUTH_DATE", AUTH_DATE);
            Utils.AddNode(root, "AUTH_VALID_PERIOD", AUTH_VALID_PERIOD);
            Utils.AddNode(root, "ORDER_NUMBER", ORDER_NUMBER);
            if (TS != 0)
                Utils.AddNode(root, "TS", TS);
            if (ID_DOC_BASE_GLOBAL != Guid.Empty)
                Utils.AddNode(root, "ID_DOC_BASE_GLOBAL", ID_DOC_BASE_GLOBAL);
            if (ID_CONTRACTS_GLOBAL != Guid.Empty)
                Utils.AddNode(root, "ID_CONTRACTS_GLOBAL", ID_CONTRACTS_GLOBAL);
            if (ID_REQUEST != Guid.Empty)
                Utils.AddNode(root, "ID_REQUEST", ID_REQUEST);
            Utils.AddNode(root, "CLAIM_NUMBER", CLAIM_NUMBER);
            Utils.AddNode(root, "CLAIM_TYPE", CLAIM_TYPE);
            Utils.AddNode(root, "NOT_PASS", NOT_PASS);
            Utils.AddNode(root, "NOT_COLLECT", NOT_COLLECT);
            Utils.AddNode(root, "TLP", TLP);
            Utils.AddNode(root, "EXPRESS_DELIVERY", EXPRESS_DELIVERY);
            Utils.AddNode(root, "RECIPE_NUMBER", RECIPE_NUMBER);
            Utils.AddNode(root, "RECIPE_SERIA", RECIPE_SERIA);
            // For two items, root receives ITEMS, REQUEST_OPERATIONAL_2_DOCUMENT_ITEMS, ITEMS,
            // REQUEST_OPERATIONAL_2_DOCUMENT_ITEMS in that order, pairing each link block with the
            // item written just before it.
            foreach (INVOICE_OUT_ITEM item in items)
            {
                item.ToXml(doc, Utils.AddNode(root, "ITEMS", (string)null), userGlobalId);

                // This node is added for every item, even when its link dictionary is empty.
                var node = Utils.AddNode(root, "REQUEST_OPERATIONAL_2_DOCUMENT_ITEMS");
                // Only dictionary values are written; the keys do not appear in the XML.
                foreach (var kvp in item.REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_DICT)
                {
                    var nodeRedefItem = Utils.AddNode(node, "REQUEST_OPERATIONAL_2_DOCUMENT_ITEM");
                    Utils.AddNode(nodeRedefItem, "ID_DOCUMENT_GLOBAL", kvp.Value.ID_DOCUMENT_GLOBAL);
                    Utils.AddNode(nodeRedefItem, "ID_DOCUMENT_ITEM_GLOBAL", kvp.Value.ID_DOCUMENT_ITEM_GLOBAL);
                    Utils.AddNode(nodeRedefItem, "ID_REQUEST_OPERATIONAL_GLOBAL", kvp.Value.ID_REQUEST_OPERATIONAL_GLOBAL);
                    Utils.AddNode(nodeRedefItem, "ID_REQUEST_OPERATIONAL_ITEM_GLOBAL", kvp.Value.ID_REQUEST_OPERATIONAL_ITEM_GLOBAL);
                    Utils.AddNode(nodeRedefItem, "ID_TABLE_DATA", kvp.Value.ID_TABLE_DATA);
                    Utils.AddNode(nodeRedefItem, "QUANTITY", kvp.Value.QUANTITY);
                }
            }

            // DATE_PL passes through Utils.SqlDate before writing, while DATE_SHIPMENT below is
            // written as the raw DateTime.
            if (this.date_pl > DateTime.MinValue)
                Utils.AddNode(root, "DATE_PL", Utils.SqlDate(this.date_pl));
            if (this.DATE_SHIPMENT > DateTime.MinValue)
                Utils.AddNode(root, "DATE_SHIPMENT", this.DATE_SHIPMENT);

            // Both route id and base table data id are written only when set to a non-default
            // value.
            if (ID_TYPAL_ROUTE_ROUND_GLOBAL != Guid.Empty)
                Utils.AddNode(root, "ID_TYPAL_ROUTE_ROUND_GLOBAL", ID_TYPAL_ROUTE_ROUND_GLOBAL);
            if (ID_TABLE_DATA_BASE != 0)
                Utils.AddNode(root, "ID_TABLE_DATA_BASE", ID_TABLE_DATA_BASE);
        }

        #endregion

        #endregion

        #region Реализация IRequestDoc

        [TableField]
        public Guid ID_PRICE_LIST_TYPE
        {
            get { return id_price_list_type; }
            set { id_price_list_type = value; }
        }

        [TableField]
        public string PRICE_LIST_TYPE
        {
            get { return price_list_type; }
            set { price_list_type = value; }
        }
        
        [TableField]
        public bool USE_QTY_RES
        {
            get { return use_qty_res; }
            set { use_qty_res = value; }
        }
        
        [TableField]
        public bool WATCH_REQUEST
        {
            get { return watch_request; }
            set { watch_request = value; }
        }

        /// <summary>
        /// Public delegate field that receives item validation; when null, OnValidateItem does
        /// nothing.
        /// </summary>
        public ValidationHandler ValidateItem;

        /// <summary>
        /// Passed to the item list at construction, so the list's validation reaches whatever
        /// ValidateItem holds at call time.
        /// </summary>
        public void OnValidateItem(object sender, ValidationArgs e)
        {
            if (ValidateItem != null)
            {
                ValidateItem(sender, e);
            }
        }

        #endregion

        /// <summary>
        /// Created in the constructor and never replaced, so the Items getter always returns this
        /// same live list.
        /// </summary>
        private ValidatableList<INVOICE_OUT_ITEM> items;

        #endregion

        #region constructor

        /// <summary>
        /// Chains with null, producing an invoice with an empty item list.
        /// </summary>
        public INVOICE_OUT()
            : this(null)
        {
        }

        /// <summary>
        /// The callback is given to the list before AddRange, so it is already in place when the
        /// supplied items are added; a null list leaves the invoice empty.
        /// </summary>
        public INVOICE_OUT(IEnumerable<INVOICE_OUT_ITEM> list)
        {
            items = new ValidatableList<INVOICE_OUT_ITEM>(OnValidateItem);
            if (list != null)
            {
                items.AddRange(list);
            }
        }

        #endregion constructor

        #region IRequestDoc Members
        /// <summary>
        /// An outgoing invoice reports no destination store; the receiving side is given by
        /// IdContractorTo.
        /// </summary>
        long IRequestDoc.IdStoreTo
        {
            get { return 0 ;}
        }

        long IRequestDoc.IdContractorTo
        {
            get { return ID_CONTRACTOR_TO; }
        }

        RequestDocumentType IRequestDoc.RequestDocumentType
        {
            get { return RequestDocumentType.INVOICE_OUT; }
        }

        IEnumerable<IRequestDocItem> IRequestDoc.Items
        {
            // Each access converts the current items, casting every one to IRequestDocItem.
            get { return items.ConvertAll(i => (IRequestDocItem)i); }
        }

        #endregion

        [TableField]
        public bool IS_SUPPLIER
        {
            get { return is_supplier; }
            set { is_supplier = value; }
        }
        #region простейшие свойства

        /// <summary>
        /// Returns the internal list itself, so adding or removing through it changes this invoice.
        /// </summary>
        public ValidatableList<INVOICE_OUT_ITEM> Items
        {
            get { return items; }
        }

        [TableKeyField]
        public long ID_INVOICE_OUT
        {
            get { return id_invoice_out; }
            set { id_invoice_out = value; }
        }

        [TableField]
        public Guid ID_INVOICE_OUT_GLOBAL
        {
            get { return id_invoice_out_global; }
            set { id_invoice_out_global = value; }
        }

        [TableField]
        public long ID_FOLDER
        {
            get { return id_folder; }
            set { id_folder = value; }
        }

        [TableField]
        public Guid ID_DOC_BASE_GLOBAL
        {
            get { return id_doc_base_global; }
            set { id_doc_base_global = value; }
        }

        [TableField]
        public string MNEMOCODE
        {
            get { return mnemocode; }
            set { mnemocode = value; }
        }

        [TableField]
        public DateTime DATE
        {
            get { return date; }
            set { date = value; }
        }

        [TableField]
        public string STATE
        {
            get { return state; }
            set { state = value; }
        }

        [TableField]
        public DateTime DOC_DATE
        {
            get { return doc_date; }
            set { doc_date = value; }
        }

        [TableField]
        public string DOC_NUM
        {
            get { return doc_num; }
            set { doc_num = value; }
        }

        [TableField]
        public long ID_STORE
        {
            get { return id_store; }
            set { id_store = value; }
        }

        [TableField]
        public long ID_CONTRACTOR_TO
        {
            get { return id_contractor_to; }
            set { id_contractor_to = value; }
        }

        [TableField]
        public bool IS_CASH
        {
            get { return is_cash; }
            set { is_cash = value; }
        }

        [TableField]
        public long ID_PAYER
        {
            get { return id_payer; }
            set { id_payer = value; }
        }

        [TableField]
        public DateTime DATE_PAYMENT
        {
            get { return date_payment; }
            set { date_payment = value; }
        }

        [TableField]
        public string COMMENT
        {
            get { return comment; }
            set { comment = value; }
        }

        [EqualityIgnore]
        [TableField]
        public decimal SVAT_SUP
        {
            get { return svat_sup; }
            set { svat_sup = value; }
        }

        [TableField]
        [EqualityIgnore]
        public decimal SUM_SUP
        {
            get { return sum_sup; }
            set { sum_sup = value; }
        }

        [TableField]
        [EqualityIgnore]
        public decimal SVAT_SAL
        {
            get { return svat_sal; }
            set { svat_sal = value; }
        }

        [TableField]
        [EqualityIgnore]
        public decimal SUM_SAL
        {
            get { return sum_sal; }
            set { sum_sal = value; }
        }

        [TableField]
        public decimal VAT_DISCOUNT
        {
            get { return vat_discount; }
            set { vat_discount = value; }
        }

        [TableField]
        public decimal SUM_DISCOUNT
        {
            get { return sum_discount; }
            set { sum_discount = value; }
        }

        [TableField]
        public string BASE_DOCUMENT_NAME
        {
            get { return base_document_name; }
            set { base_document_name = value; }
        }

        [TableField]
        public Guid ID_CONTRACTS_GLOBAL
        {
            get { return id_contracts_global; }
            set { id_contracts_global = value; }
        }
       
        [TableField]
        public string SHIPMENT_TYPE
        {
            get { return shipment_type; }
            set { shipment_type = value; }
        }

        /// <summary>
        /// Typed view over shipment_type: reads convert the stored string through
        /// ShipmentTypesDescription and writes store the converted string.
        /// </summary>
        public ShipmentTypes ShipmentType
        {
            get { return ShipmentTypesDescription.DbStringToShipmentTypes(shipment_type); }
            set { shipment_type = ShipmentTypesDescription.ShipmentTypesToDbString(value); }
        }

        [TableField]
        public long AUTH_NUM
        {
            get { return auth_num; }
            set { auth_num = value; }
        }

        [TableField]
        public DateTime AUTH_DATE
        {
            get { return auth_date; }
            set { auth_date = value; }
        }

        [TableField]
        public string AUTH_VALID_PERIOD
        {
            get { return auth_valid_period; }
            set { auth_valid_period = value; }
        }

        /// <summary>
        /// Auto-property with no initializer, so it is null until set.
        /// </summary>
        [TableField]
        public string ORDER_NUMBER { get; set; }

        #endregion простейшие свойства

        /// <summary>
        /// Unlike most header properties, DATE_PL has no TableField attribute.
        /// </summary>
        public DateTime DATE_PL
        {
            get { return date_pl; }
            set { date_pl = value; }
        }

        /// <summary>
        /// These auto-properties have no TableField attribute; INN_FROM and INN_TO are not written
        /// by ToXml and are read only by GetInvoiceOutChecksumData.
        /// </summary>
        public Guid ID_TYPAL_ROUTE_ROUND_GLOBAL { get; set; }
        public string INN_FROM { get; set; }
        public string INN_TO { get; set; }
        public string CLAIM_NUMBER { get; set; }
        public int CLAIM_TYPE { get; set; }
        public bool NOT_PASS { get; set; }
        public bool NOT_COLLECT { get; set; }
        public bool TLP { get; set; }
        public bool EXPRESS_DELIVERY { get; set; }
        public string RECIPE_NUMBER { get; set; }
        public string RECIPE_SERIA { get; set; }

        #region IContractsDoc Members

        /// <summary>
        /// Contracts see no supplier on this document; store, payer and consignee come from
        /// ID_STORE, ID_PAYER and ID_CONTRACTOR_TO.
        /// </summary>
        long IContractsDoc.IdSupplier
        {
            get { return 0; }
        }

        long IContractsDoc.IdStore
        {
            get { return ID_STORE; }
        }

        long IContractsDoc.IdPayer
        {
            get { return ID_PAYER; }
        }

        long IContractsDoc.IdConsignee
        {
            get { return ID_CONTRACTOR_TO; }
        }

        ContractsDocumentType IContractsDoc.DocumentType
        {
            get { return ContractsDocumentType.InvoiceOut; }
        }

        /// <summary>
        /// Contracts use DATE as the document date, not DOC_DATE.
        /// </summary>
        DateTime IContractsDoc.DocDate
        {
            get { return DATE; }
        }

        List<IContractsGoodsDocItem> IContractsDoc.Items
        {
            get { return Items.ConvertAll(item => (IContractsGoodsDocItem)item); }
        }

        #endregion

        public long ID_TABLE_DATA_BASE { get; set; }

        #region IReserveDoc Members

        /// <summary>
        /// Reserves are keyed by ID_INVOICE_OUT_GLOBAL rather than the numeric ID_INVOICE_OUT.
        /// </summary>
        Guid IReserveDoc.IdDocGlobal
        {
            get { return ID_INVOICE_OUT_GLOBAL; }
        }

        List<IReserveDocItem> IReserveDoc.Items
        {
            get { return Items.ConvertAll(x => (IReserveDocItem)x); }
        }

        #endregion

        #region Отправка в ЕГАИС/МДЛП.
        /// <summary>
        /// Backing field for EXTERNAL_STORE_LOCK, which ToXml does not write.
        /// </summary>
        private bool _external_store_lock;
        [TableField]
        public bool EXTERNAL_STORE_LOCK
        {
            get { return _external_store_lock; }
            set { _external_store_lock = value; }
        }

        /// <summary>
        /// Builds header "num;date;num;docdate" with dates as yyyy-MM-dd, one "code;qty;price;vat"
        /// line per item, then joins header and sorted item lines with ';'. An item with code A1,
        /// quantity 2.6, net price 10.5 and VAT 20 yields "A1;3;10.50;20", since "#0" rounds to a
        /// whole number.
        /// </summary>
        public string GetInvoiceOutChecksumData()
        {
            var goodsStringList = new List<string>();
            // Also true when both INNs are null, so unset INNs make the header use MNEMOCODE in
            // both number slots.
            bool hasSelfInvoiceOut = INN_FROM == INN_TO;
            var headerString = string.Join(";", new string[]
            {
                hasSelfInvoiceOut ? MNEMOCODE : DOC_NUM,
                DATE.ToString("yyyy-MM-dd"),
                hasSelfInvoiceOut ? MNEMOCODE : DOC_NUM,
                DOC_DATE.ToString("yyyy-MM-dd")
            });

            foreach (var item in Items)
            {
                goodsStringList.Add(string.Join(";", new string[]
                {
                    item.GOODS_CODE,
                    item.QUANTITY.ToString("#0"),
                    item.PRICE_NET.ToString("#0.00", CultureInfo.InvariantCulture),
                    item.VAT_SAL.ToString("#0")
                }));
            }
            
            // Ordinal comparison makes the text independent of item order and culture, so
            // reordering items leaves the checksum unchanged.
            goodsStringList.Sort(delegate (string strA, string strB) { return string.CompareOrdinal(strA, strB); });
            // With no items the inner join yields an empty string, so the result is the header
            // followed by a trailing ';'.
            return string.Join(";", new string[] { headerString, string.Join(";" , goodsStringList) });
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of input; the 16-byte digest becomes 32 uppercase hex characters,
        /// two per byte.
        /// </summary>
        private static string CalculateMD5Hash(string input)
        {
            // step 1, calculate MD5 hash from input
            using (MD5 md5 = MD5.Create())
            {
                byte[] inputBytes = Encoding.UTF8.GetBytes(input);
                byte[] hashBytes = md5.ComputeHash(inputBytes);

                // step 2, convert byte array to hex string
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hashBytes)
                {
                    sb.Append(b.ToString("X2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Null or empty data falls back to this invoice's own checksum text, so an empty string
        /// cannot be hashed as given.
        /// </summary>
        public string GetChecksum(string data = null)
        {
            return CalculateMD5Hash(string.IsNullOrEmpty(data) ? GetInvoiceOutChecksumData() : data);
        }
        #endregion

        #region Кеширование
        /// <summary>
        /// Cached store record; its ID_STORE is compared with the invoice's ID_STORE on every read.
        /// </summary>
        private STORE mStore;
        public STORE Store
        {
            get
            {
                if (mStore != null)
                {
                    //У документа может не быть магазина, или он изменился, сбрасываем его
                    mStore = mStore.ID_STORE == ID_STORE ? mStore : null;
                }
                // A null cache triggers a load through STORE_BL; if that load does not yield a
                // STORE, null is returned and the next read tries to load again.
                mStore = mStore == null? new STORE_BL().Load(ID_STORE) as STORE : mStore;
                return mStore;
            }
        }



        #endregion Кеширование

    }
}
