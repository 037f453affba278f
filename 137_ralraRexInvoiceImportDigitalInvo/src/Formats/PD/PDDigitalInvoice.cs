/*
 * Holds the header of one invoice read from a PD file: number, date, parties, payment delay,
 * totals and the list of line items. PDReader fills it through the public setters and the item
 * list, then accumulates SumByItems and copies it into Sum. GetInvoice turns the header into an
 * INVOICE business object. The explicit IDigitalInvoice members forward to the same public
 * properties, so the class view and the interface view return the same values. The code, lot and
 * KIZ members are never assigned in this class and read as null or empty.
 */
using System;
using System.Collections.Generic;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.PD
{
    public class PDDigitalInvoice : IDigitalInvoice, IInvoiceMethods
    {
        /// <summary>
        /// Code fields and payment delay start as null and both totals at zero, so a file without
        /// those header fields leaves them that way.
        /// </summary>
        public PDDigitalInvoice()
        {
            PaymentDelay = null;
            RecipientCode = null;
            PayerCode = null;
            SumByItems = 0.0M;
            Sum = 0.0M;
        }

        #region Поля

        /// <summary>
        /// Text fields start as empty strings rather than null, so Payer, Recipient and Supplier
        /// read as empty when nothing sets them; Date starts at DateTime.MinValue.
        /// </summary>
        private string _documentNumber = String.Empty;

        private DateTime _date = DateTime.MinValue;

        private string _payerName = String.Empty;

        private string _recipientName = String.Empty;

        private string _supplierName = String.Empty;

        /// <summary>
        /// The list instance never changes; callers add items through Items.
        /// </summary>
        private readonly List<IDigitalInvoiceItem> _items = new List<IDigitalInvoiceItem>();
        #endregion

        #region Отзыв

        /// <summary>
        /// The setter is private and nothing in this class assigns it, so it reads null.
        /// </summary>
        public string GK { get; private set; } 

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
        /// Sum of quantity times price with VAT over all items; PDReader accumulates it and then
        /// copies it into Sum.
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
        /// Returns an empty string, while the other unsupported codes here return null.
        /// </summary>
        public string Consignee
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// PDReader stores the buyer header field here, not in Payer, which keeps its empty
        /// default.
        /// </summary>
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
        /// Returns the live list, so additions through this property change the invoice itself.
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
        /// Each call creates a new INVOICE holding the incoming number, the date and Sum as
        /// SUM_RETAIL; parties, delay and items are not copied into it.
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
        /// Used when the object is seen as IDigitalInvoice; each member returns the matching public
        /// property, so both views agree.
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
