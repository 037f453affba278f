/*
 * Holds the header of one STOKOL-variant PD invoice: number, date, parties, payment delay, totals
 * and its line items, set through public setters and the Items list. GetInvoice turns the number,
 * date and Sum into an INVOICE object. The explicit IDigitalInvoice members return the same values
 * as the public properties, and the code, lot and KIZ members are never assigned here, so they
 * read as null or empty.
 */
using System;
using System.Collections.Generic;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.PD.STOKOL
{
    public class PDDigitalInvoiceSTOKOL : IDigitalInvoice, IInvoiceMethods
    {
        /// <summary>
        /// Codes and payment delay start as null and both totals at zero until a reader fills them.
        /// </summary>
        public PDDigitalInvoiceSTOKOL()
        {
            PaymentDelay = null;
            RecipientCode = null;
            PayerCode = null;
            SumByItems = 0.0M;
            Sum = 0.0M;
        }

        #region Поля

        /// <summary>
        /// Strings start empty rather than null, and Date starts at DateTime.MinValue, so unset
        /// header fields read as empty or as that minimum date.
        /// </summary>
        private string _documentNumber = String.Empty;

        private DateTime _date = DateTime.MinValue;

        private string _payerName = String.Empty;

        private string _recipientName = String.Empty;

        private string _supplierName = String.Empty;

        /// <summary>
        /// The same list instance stays for the object's lifetime; items are added through Items.
        /// </summary>
        private readonly List<IDigitalInvoiceItem> _items = new List<IDigitalInvoiceItem>();
        #endregion

        #region Отзыв

        /// <summary>
        /// Unlike the PD invoice, the setter here is public, so callers can assign it.
        /// </summary>
        public string GK { get; set; } 

        #endregion

        #region IDigitalInvoice Members

        public string DocumentNumber
        {
            get { return _documentNumber; }
            set { _documentNumber = value; }
        }

        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public Decimal Sum { get; set; }

        /// <summary>
        /// Total over the items, kept apart from Sum; Sum is what GetInvoice writes out.
        /// </summary>
        public Decimal SumByItems { get; set; }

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
        /// Returns an empty string, while the other unsupported codes return null.
        /// </summary>
        public string Consignee
        {
            get { return String.Empty; }
        }

        public string PayerCode { get; set; }

        public string Payer
        {
            get { return _payerName; }
            set { _payerName = value; }
        }

        public string RecipientCode { get; set; }

        public string Recipient
        {
            get { return _recipientName; }
            set { _recipientName = value; }
        }

        public string SupplierCode
        {
            get { return null; }
        }

        public string Supplier
        {
            get { return _supplierName; }
            set { _supplierName = value; }
        }

        public int? PaymentDelay { get; set; }

        /// <summary>
        /// Returns the live list, so items added through it belong to this invoice.
        /// </summary>
        public List<IDigitalInvoiceItem> Items
        {
            get { return _items; }
        }

        #region Необходимо для прихода по КИЗ

        public short? KizAcceptionType { get; private set; }

        public string KizCode { get; private set; }

        public string KizCodeSup { get; private set; }

        #endregion

        /// <summary>
        /// Each call builds a new INVOICE with the incoming number, the date and Sum as SUM_RETAIL;
        /// parties, delay and items are not copied into it.
        /// </summary>
        public INVOICE GetInvoice()
        {
            INVOICE invoice = new INVOICE
            {
                INCOMING_NUMBER = DocumentNumber,
                INCOMING_DATE = Date,
                SUM_RETAIL = Sum
            };

            return invoice;
        }
        #endregion

        #region IDigitalInvoice Members

        /// <summary>
        /// Used when the object is seen as IDigitalInvoice; each getter returns the matching public
        /// property, so both views give the same values.
        /// </summary>
        string IDigitalInvoice.DocumentNumber
        {
            get { return DocumentNumber; }
        }

        DateTime IDigitalInvoice.Date
        {
            get { return Date; }
        }

        decimal IDigitalInvoice.Sum
        {
            get { return Sum; }
        }

        string IDigitalInvoice.PayerCode
        {
            get { return PayerCode; }
        }

        string IDigitalInvoice.Payer
        {
            get { return Payer; }
        }

        string IDigitalInvoice.RecipientCode
        {
            get { return RecipientCode; }
        }

        string IDigitalInvoice.Recipient
        {
            get { return Recipient; }
        }

        string IDigitalInvoice.Supplier
        {
            get { return Supplier; }
        }

        List<IDigitalInvoiceItem> IDigitalInvoice.Items
        {
            get { return Items; }
        }

        #endregion
    }
}
