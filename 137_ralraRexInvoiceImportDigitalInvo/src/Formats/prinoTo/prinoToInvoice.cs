/*
 * Stores one invoice header as upper-case properties over protected fields, which derived classes
 * can also assign directly. The IDigitalInvoice members read those values: DocumentNumber, Date
 * and Supplier map to the incoming number, incoming date and supplier name. Sum and SumByItems
 * come from SUM_SUPPLIER, party fields return empty strings, and the code fields return null. The
 * Items list is exposed but is never used for the totals. GetInvoice copies the header values into
 * a new INVOICE business object.
 */
namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.prinoTo
{
    using System;
    using System.Collections.Generic;
    using ralraRex.Common.DigitalInvoice.Interfaces;
    using ralraRex.Invoice.BusinessObjects;
    using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;

    public class prinoToInvoice : IDigitalInvoice, IInvoiceMethods
    {
        /// <summary>
        /// These fields are protected, so a subclass can set them, including gosContract, which has
        /// no public setter and is the only source of GK.
        /// </summary>
        protected string comment;
        protected string gosContract;
        protected DateTime incoming_bill_date;
        protected string incoming_bill_number;
        protected DateTime incoming_date;
        protected string incoming_number;
        protected decimal sum_retail;
        protected decimal sum_supplier;
        protected string supplier_name;
        protected decimal svat_retail;
        protected decimal svat_supplier;

        public string SUPPLIER_NAME
        {
            get { return supplier_name; }
            set { supplier_name = value; }
        }

        public decimal SVAT_SUPPLIER
        {
            get { return svat_supplier; }
            set { svat_supplier = value; }
        }

        public decimal SUM_SUPPLIER
        {
            get { return sum_supplier; }
            set { sum_supplier = value; }
        }

        public decimal SVAT_RETAIL
        {
            get { return svat_retail; }
            set { svat_retail = value; }
        }

        public decimal SUM_RETAIL
        {
            get { return sum_retail; }
            set { sum_retail = value; }
        }

        public string INCOMING_NUMBER
        {
            get { return incoming_number; }
            set { incoming_number = value; }
        }

        public DateTime INCOMING_DATE
        {
            get { return incoming_date; }
            set { incoming_date = value; }
        }

        public string INCOMING_BILL_NUMBER
        {
            get { return incoming_bill_number; }
            set { incoming_bill_number = value; }
        }

        public DateTime INCOMING_BILL_DATE
        {
            get { return incoming_bill_date; }
            set { incoming_bill_date = value; }
        }

        public string COMMENT
        {
            get { return comment; }
            set { comment = value; }
        }

        /// <summary>
        /// These are read-only views of INCOMING_NUMBER and INCOMING_DATE. An unset date reads as
        /// DateTime.MinValue.
        /// </summary>
        public string DocumentNumber { get { return INCOMING_NUMBER; } }
        public DateTime Date { get { return INCOMING_DATE; } }

        /// <summary>
        /// The total is taken from the stored SUM_SUPPLIER header value, not from Items. A header
        /// with SUM_SUPPLIER 120 and no items still reports 120.
        /// </summary>
        public decimal Sum { get { return SUM_SUPPLIER; } }

        /// <summary>
        /// Party fields return String.Empty, while SupplierCode, MCode, MCodeEx and LotNum return
        /// null. Callers must handle both kinds of empty value.
        /// </summary>
        public string PayerCode { get { return String.Empty; } }
        public string Consignee { get { return String.Empty; } }
        public string Payer { get { return String.Empty; } }
        public string RecipientCode { get { return String.Empty; } }
        public string Recipient { get { return String.Empty; } }

        public string SupplierCode { get { return null; } }
        public string Supplier { get { return SUPPLIER_NAME; } }

        /// <summary>
        /// The list is created once and the field is readonly. Callers add items through the Items
        /// getter, and these items do not affect Sum, SumByItems or GetInvoice.
        /// </summary>
        private readonly List<IDigitalInvoiceItem> items = new List<IDigitalInvoiceItem>();

        public List<IDigitalInvoiceItem> Items
        {
            get { return items; }
        }

        /// <summary>
        /// Since SumByItems repeats SUM_SUPPLIER, it always equals Sum for this class.
        /// </summary>
        public decimal SumByItems { get { return SUM_SUPPLIER; } }

        public string MCode { get { return null; } }
        public string MCodeEx { get { return null; } }
        public string LotNum { get { return null; } }

        public string GK
        {
            get { return gosContract; }
        }

        /// <summary>
        /// These setters are private, so code outside this class cannot assign them.
        /// </summary>
        public short? KizAcceptionType { get; private set; }

        public string KizCode { get; private set; }

        public string KizCodeSup { get; private set; }

        /// <summary>
        /// Each call builds a new INVOICE from nine header values. SUPPLIER_NAME, GK and the items
        /// are not carried over, so later changes to this object do not reach an INVOICE already
        /// returned.
        /// </summary>
        public INVOICE GetInvoice()
        {
            INVOICE inv = new INVOICE()
                {
                    COMMENT = COMMENT,
                    INCOMING_BILL_DATE = INCOMING_BILL_DATE,
                    INCOMING_BILL_NUMBER = INCOMING_BILL_NUMBER,
                    INCOMING_DATE = INCOMING_DATE,
                    INCOMING_NUMBER = INCOMING_NUMBER,
                    SUM_RETAIL = SUM_RETAIL,
                    SUM_SUPPLIER = SUM_SUPPLIER,
                    SVAT_RETAIL = SVAT_RETAIL,
                    SVAT_SUPPLIER = SVAT_SUPPLIER,
                };
            return inv;
        }
    }
}
