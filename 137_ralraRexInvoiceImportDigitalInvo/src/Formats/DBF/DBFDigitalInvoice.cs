/*
 * Holds one invoice header whose number, date and party fields are set from outside, plus a list
 * of line items that callers fill through Items. The header total is not stored: Sum and
 * SumByItems add up the items' SupplierSum values on every read. GetInvoice turns the header into
 * an INVOICE business object, so the items must be added before it is called.
 */
namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.DBF
{
    using System;
    using System.Collections.Generic;
    using ralraRex.Common.DigitalInvoice.Interfaces;
    using ralraRex.Invoice.BusinessObjects;
    using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;

    internal class DBFDigitalInvoice : IDigitalInvoice, IInvoiceMethods
    {
        private readonly List<IDigitalInvoiceItem> _items = new List<IDigitalInvoiceItem>();

        public INVOICE GetInvoice()
        {
            // SUM_RETAIL receives the items' supplier total rather than a retail figure. INVOICE
            // fields not listed here keep their defaults.
            INVOICE inv = new INVOICE()
                {
                    INCOMING_NUMBER = DocumentNumber,
                    INCOMING_DATE = Date,
                    SUM_RETAIL = Sum,
                };
            return inv;
        }

        public string DocumentNumber { get; set; }

        public DateTime Date { get; set; }

        public string Consignee { get { return String.Empty; } }

        public decimal Sum
        {
            get
            {
                var sum = new decimal(0);
                if (Items != null)
                    foreach (DBFDigitalInvoiceItem item in Items)
                    {
                        // For example, items with SupplierSum 10.50 and 4.25 give 14.75, and an
                        // empty list gives 0.
                        sum += item.SupplierSum;
                    }
                return sum;
            }
        }

        /// <summary>
        /// Recomputed from the items on each read, exactly like Sum.
        /// </summary>
        public decimal SumByItems { get { return Sum; } }

        public string MCode { get { return null; } }

        public string MCodeEx { get { return null; } }

        public string LotNum { get { return null; } }

        public string PayerCode { get; set; }

        public string Payer { get; set; }

        public string RecipientCode { get; set; }

        public string Recipient { get; set; }

        public string SupplierCode { get { return null; } }

        public string Supplier { get; set; }

        public List<IDigitalInvoiceItem> Items
        {
            get { return _items; }
        }

        public string GK { get; set; }
        public short? KizAcceptionType { get; set; }
        public string KizCode { get; set; }
        public string KizCodeSup { get; set; }
    }
}
