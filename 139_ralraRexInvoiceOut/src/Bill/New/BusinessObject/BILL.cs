/*
 * Holds the header of an outgoing bill as plain fields plus a validated list of BILL_ITEM lines,
 * and offers the same data to the pricing, contracts and reservation interfaces. ToXml writes only
 * the header fields that are set to a node the caller supplies: positive ids, non-empty Guids,
 * non-blank text, and dates inside the SQL Server datetime range. It does not write the lines.
 * Validation events raised through the line list pass through OnValidateItem to the public
 * ValidateItem delegate. The interface views re-project Items on every read, so each read reflects
 * the list's contents at that moment.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Server;
using System.Data.SqlTypes;
using System.Xml;
using ralraRex.CommonEx.Base;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core;
using ralraRex.Pricing.Compilation;
using ralraRex.Contracts.Client;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.CommonEx.DocumentReserve;

namespace ralraRex.InvoiceOut.Bill.New.BusinessObject
{
    public class BILL : IBusinessObject, IPricingEnvironment, IContractsDoc, IReserveDoc
    {
        #region Fields

        private Guid id_bill_global;
        private string doc_num;
        private DateTime doc_date;
        private string doc_state;
        private string comment;
        private long id_supplier;
        private long id_store;
        private long id_contractor_pay;
        private long id_contractor;
        private long id_consignee;
        private string payment_type_code;
        private DateTime end_reservation_date;
        private DateTime payment_date;
        private Guid id_price_list_type;
        private DateTime date_pl;
        private Guid id_contracts_global;
        private string order_comment;
        private string base_doc_text;
        /// <summary>
        /// Receives validation events from the line list. OnValidateItem reads it when an event
        /// fires, so it can be assigned after construction; while it is null the events are
        /// dropped.
        /// </summary>
        public ValidationHandler ValidateItem;

        #endregion

        #region Properties

        /// <summary>
        /// ID_BILL_GLOBAL
        /// </summary>
        public Guid ID_BILL_GLOBAL
        {
            get { return id_bill_global; }
            set { id_bill_global = value; }
        }

        /// <summary>
        /// Номер документа
        /// </summary>
        public string DOC_NUM
        {
            get { return doc_num; }
            set { doc_num = value; }
        }

        /// <summary>
        /// Дата документа
        /// </summary>
        public DateTime DOC_DATE
        {
            get { return doc_date; }
            set { doc_date = value; }
        }

        public string DOC_STATE
        {
            get { return doc_state; }
            set { doc_state = value; }
        }

        /// <summary>
        /// Комментарий
        /// </summary>
        public string COMMENT
        {
            get { return comment; }
            set { comment = value; }
        }

        /// <summary>
        /// ID_SUPPLIER
        /// </summary>
        public long ID_SUPPLIER
        {
            get { return id_supplier; }
            set { id_supplier = value; }
        }

        /// <summary>
        /// ID_STORE
        /// </summary>
        public long ID_STORE
        {
            get { return id_store; }
            set { id_store = value; }
        }

        public long ID_CONTRACTOR_PAY
        {
            get { return id_contractor_pay; }
            set { id_contractor_pay = value; }
        }

        public long ID_CONTRACTOR
        {
            get { return id_contractor; }
            set { id_contractor = value; }
        }

        public long ID_CONSIGNEE
        {
            get { return id_consignee; }
            set { id_consignee = value; }
        }

        public string PAYMENT_TYPE_CODE
        {
            get { return payment_type_code; }
            set { payment_type_code = value; }	
        }

        /// <summary>
        /// Typed view over payment_type_code. Reading parses the stored code and ignores Parse's
        /// success flag, so an unrecognised code reads as PaymentTypeDescription.Default (NOCASH).
        /// Writing stores the description's code, which is null for any value other than CASH or
        /// NOCASH; ToXml then omits PAYMENT_TYPE_CODE.
        /// </summary>
        public PaymentType PaymentType
        {
            get
            {
                PaymentType resultPaymentType;
                PaymentTypeDescription.Parse(payment_type_code, out resultPaymentType);

                return resultPaymentType;
            }
            set
            {
                payment_type_code = new PaymentTypeDescription(value).Code;
            }
        }

        /// <summary>
        /// Окончание действия бронирования
        /// </summary>
        public DateTime END_RESERVATION_DATE
        {
            get { return end_reservation_date; }
            set { end_reservation_date = value; }
        }

        public DateTime PAYMENT_DATE
        {
            get { return payment_date; }
            set { payment_date = value; }	
        }

        /// <summary>
        /// ID_PRICE_LIST_TYPE
        /// </summary>
        public Guid ID_PRICE_LIST_TYPE
        {
            get { return id_price_list_type; }
            set { id_price_list_type = value; }
        }

        /// <summary>
        /// DATE_PL
        /// </summary>
        public DateTime DATE_PL
        {
            get { return date_pl; }
            set { date_pl = value; }
        }

        public Guid ID_CONTRACTS_GLOBAL
        {
            get { return id_contracts_global; }
            set { id_contracts_global = value; }
        }

        public string ORDER_COMMENT
        {
            get { return order_comment; }
            set { order_comment = value; }
        }

        public string BASE_DOC_TEXT
        {
            get { return base_doc_text; }
            set { base_doc_text = value; }
        }

        /// <summary>
        /// Forwards line validation events to ValidateItem; the null check lets a bill exist with
        /// no subscriber attached.
        /// </summary>
        private void OnValidateItem(object sender, ValidationArgs e)
        {
            if (ValidateItem != null)
            {
                ValidateItem(sender, e);
            }
        }

        #endregion

        #region Constructers
        /// <summary>
        /// Hands OnValidateItem to the line list at construction, so validation events from the
        /// list reach ValidateItem. No id is generated here, so ID_BILL_GLOBAL stays Guid.Empty
        /// until a caller sets it.
        /// </summary>
        public BILL()
        {
            items = new ValidatableList<BILL_ITEM>(OnValidateItem);
        }

        #endregion

        #region Collection

        /// <summary>
        /// Created once in the constructor and exposed without a setter, so callers change lines
        /// through this list rather than replacing it.
        /// </summary>
        private ValidatableList<BILL_ITEM> items;

        public ValidatableList<BILL_ITEM> Items
        {
            get { return items; }
        }

        #endregion Collection

        #region Методы ToXml

        /// <summary>
        /// Appends header fields as child nodes of root and skips unset values. doc_num, doc_state,
        /// id_supplier, order_comment and the lines are not written here.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            if (id_bill_global != Guid.Empty)
            {
                Utils.AddNode(root, "ID_BILL_GLOBAL", id_bill_global);
            }
            // The strict range test drops an unset date: default(DateTime) is earlier than
            // SqlDateTime.MinValue, so the first comparison fails and no DOC_DATE node is added.
            // The same test guards the other three dates below.
            if (SqlDateTime.MinValue.Value < doc_date
                && doc_date < SqlDateTime.MaxValue.Value)
            {
                Utils.AddNode(root, "DOC_DATE", doc_date);
            }
            // Whitespace-only text counts as empty and is skipped, but non-blank text is written
            // untrimmed.
            if (comment != null
                && !string.IsNullOrEmpty(comment.Trim()))
            {
                Utils.AddNode(root, "COMMENT", comment);
            }
            // Zero (the default) or negative ids are omitted; the three contractor ids below
            // follow the same rule.
            if (id_store > 0)
            {
                Utils.AddNode(root, "ID_STORE", id_store);
            }
            if (id_contractor_pay > 0)
            {
                Utils.AddNode(root, "ID_CONTRACTOR_PAY", id_contractor_pay);
            }
            if (id_contractor > 0)
            {
                Utils.AddNode(root, "ID_CONTRACTOR", id_contractor);
            }
            if (id_consignee > 0)
            {
                Utils.AddNode(root, "ID_CONSIGNEE", id_consignee);
            }
            // Only null or empty is skipped here; unlike the text fields, the code is not trimmed,
            // so a whitespace-only code would still be written.
            if (payment_type_code != null
                && !string.IsNullOrEmpty(payment_type_code))
            {
                Utils.AddNode(root, "PAYMENT_TYPE_CODE", payment_type_code);
            }
            if (SqlDateTime.MinValue.Value < end_reservation_date
                && end_reservation_date < SqlDateTime.MaxValue.Value)
            {
                Utils.AddNode(root, "END_RESERVATION_DATE", end_reservation_date);
            }
            if (SqlDateTime.MinValue.Value < payment_date
                && payment_date < SqlDateTime.MaxValue.Value)
            {
                Utils.AddNode(root, "PAYMENT_DATE", payment_date);
            }
            if (id_price_list_type != Guid.Empty)
            {
                Utils.AddNode(root, "ID_PRICE_LIST_TYPE", id_price_list_type);
            }
            if (SqlDateTime.MinValue.Value < date_pl
                && date_pl < SqlDateTime.MaxValue.Value)
            {
                Utils.AddNode(root, "DATE_PL", date_pl);
            }
            if (id_contracts_global != Guid.Empty)
            {
                Utils.AddNode(root, "ID_CONTRACTS_GLOBAL", id_contracts_global);
            }
            if (base_doc_text != null
                && !string.IsNullOrEmpty(base_doc_text.Trim()))
            {
                Utils.AddNode(root, "BASE_DOC_TEXT", base_doc_text);
            }
        }

        #endregion Методы ToXml

        #region IBusinessObject Members

        public Guid RowGuid
        {
            get { return id_bill_global; }
        }

        /// <summary>
        /// Always 0. The bill is identified instead by RowGuid, which returns id_bill_global and is
        /// therefore Guid.Empty until an id is assigned.
        /// </summary>
        public long RowId
        {
            get { return 0; }
        }

        public string RowText
        {
            get { return doc_num; }
        }

        #region IPricingEnvironment Members

        public PricingSourceType PricingSource
        {
            get { return PricingSourceType.INVOICE_OUT; }

        }

        #endregion

        #endregion

        #region IContractsDoc Members

        /// <summary>
        /// The contracts view reports no supplier. It maps the payer to ID_CONTRACTOR, not to
        /// ID_CONTRACTOR_PAY.
        /// </summary>
        long IContractsDoc.IdSupplier
        {
            get { return 0; }
        }

        long IContractsDoc.IdPayer
        {
            get { return ID_CONTRACTOR; }
        }

        long IContractsDoc.IdStore
        {
            get { return ID_STORE; }
        }

        long IContractsDoc.IdConsignee
        {
            get { return ID_CONSIGNEE; }
        }

        ContractsDocumentType IContractsDoc.DocumentType
        {
            get { return ContractsDocumentType.INVOICE_OUT; }
        }

        DateTime IContractsDoc.DocDate
        {
            get { return DOC_DATE; }
        }

        /// <summary>
        /// Casts each BILL_ITEM to IContractsGoodsDocItem, which BILL_ITEM implements explicitly;
        /// the conversion runs again on every read.
        /// </summary>
        List<IContractsGoodsDocItem> IContractsDoc.Items
        {
            get
            {
                return Items.ConvertAll<IContractsGoodsDocItem>(
                    delegate(BILL_ITEM item) { return (IContractsGoodsDocItem)item; });
            }
        }

        #endregion

        #region IReserveDoc Members

        Guid IReserveDoc.IdDocGlobal
        {
            get { return ID_BILL_GLOBAL; }
        }

        /// <summary>
        /// Same projection for reservations, paired with IdDocGlobal above, which supplies
        /// ID_BILL_GLOBAL as the reserve document id.
        /// </summary>
        List<IReserveDocItem> IReserveDoc.Items
        {
            get
            {
                return Items.ConvertAll<IReserveDocItem>(x => (IReserveDocItem)x);
            }
        }

        #endregion
    }
}
