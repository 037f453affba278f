/*
 * Holds one SST delivery note as an IDigitalInvoice, with header fields and an item list. Fields
 * the SST format does not carry return fixed null or empty values. The constructor sets the header
 * strings to empty text and Date to DateTime.MinValue, so an unfilled header reads as blank rather
 * than null. PayerCode, RecipientCode, PaymentDelay and the Kiz fields stay null until set.
 * GetInvoice turns the header into a new INVOICE.
 */
using System;
using System.Collections.Generic;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.SST
{
    /// <summary>
    /// Header and items of one SST delivery note: SSTReaderBase fills the header from the
    /// "[Header]" line and adds each "[Body]" line to Items and to SumByItems.
    /// </summary>
    class SSTDigitalInvoice : IDigitalInvoice, IInvoiceMethods
    {
        /// <summary>
        /// Items returns this same list, so callers add to it directly. There is no setter, so the
        /// list is never replaced.
        /// </summary>
        private readonly List<IDigitalInvoiceItem> _items = new List<IDigitalInvoiceItem>();

        public SSTDigitalInvoice()
        {
            DocumentNumber = String.Empty;
            Date = DateTime.MinValue;
            Supplier = String.Empty;
            Payer = String.Empty;
            Recipient = String.Empty;
        }

        public string DocumentNumber { get; set; }

        public DateTime Date { get; set; }

        public decimal Sum { get; set; }

        /// <summary>
        /// Kept apart from Sum, which GetInvoice uses. This total is not copied into the INVOICE.
        /// </summary>
        public decimal SumByItems { get; set; }

        public string PayerCode { get; set; }

        public string Payer { get; set; }

        public string RecipientCode { get; set; }

        public string Recipient { get; set; }

        /// <summary>
        /// The SST header has the supplier's name only.
        /// </summary>
        public string SupplierCode
        {
            get { return null; }
        }

        public string Supplier { get; set; }

        public int? PaymentDelay { get; set; }

        public List<IDigitalInvoiceItem> Items
        {
            get { return _items; }
        }

        public string MCode
        {
            get { return null; }
        }

        public string MCodeEx
        {
            get { return null; }
        }

        public string LotNum
        {
            get { return null; }
        }

        /// <summary>
        /// Returns an empty string, unlike the other fixed fields, which return null.
        /// </summary>
        public string Consignee
        {
            get { return String.Empty; }
        }

        public string GK
        {
            get { return null; }
        }

        public string KizCode { get; set; }

        public string KizCodeSup { get; set; }

        public short? KizAcceptionType { get; set; }

        public INVOICE GetInvoice()
        {
            // Only the number, the date and Sum (as SUM_RETAIL) are copied. Payer, supplier and
            // items are not carried into the INVOICE.
            return new INVOICE
            {
                INCOMING_NUMBER = DocumentNumber,
                INCOMING_DATE = Date,
                SUM_RETAIL = Sum
            };
        }
    }
}
