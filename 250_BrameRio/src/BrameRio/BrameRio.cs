/*
 * Holds the header of one digital invoice taken from a single DataRow. The constructor copies
 * named columns into fields, which are then exposed mostly as read/write properties, while a few
 * members return constants. Items starts empty and is filled by callers with line objects, and
 * SumByItems holds only what a caller stores. GetInvoice reads the current property values into a
 * new INVOICE, so edits made through the setters after construction carry over.
 */
using System;
using System.Data;
using System.Collections.Generic;

using ralraRex.Invoice.BusinessObjects;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;

namespace BrameRio
{
    public class BrameRio : IDigitalInvoice, ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces.IInvoiceMethods
    {
        #region IInvoice Members

        /// <summary>
        /// Created once and never replaced; the property has no setter, so callers add items to
        /// this same list.
        /// </summary>
        private List<IDigitalInvoiceItem> items = new List<IDigitalInvoiceItem>();
        public List<IDigitalInvoiceItem> Items
        {
            get { return items; }
        }

        /// <summary>
        /// Not derived from Items anywhere here; it stays 0 until a caller sets it.
        /// </summary>
        decimal sumByItems;
        public decimal SumByItems
        {
            get { return sumByItems; }
            set { sumByItems = value; }
        }

        /// <summary>
        /// MCode, MCodeEx and LotNum always yield null, IdSupplier yields 0 and Consignee an empty
        /// string, whatever the source row held.
        /// </summary>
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

        string payer;
        public string Payer
        {
            get { return payer; }
            set { payer = value; }
        }

        string payerCode;
        public string PayerCode
        {
            get { return payerCode; }
            set { payerCode = value; }
        }

        string documentNumber;
        public string DocumentNumber
        {
            get { return documentNumber; }
            set { documentNumber = value; }
        }

        DateTime date;
        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        public long IdSupplier
        {
            get { return 0; }
        }

        public string Consignee
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Column DOK feeds documentNumber, incomingNumber and billNumber, and DD feeds the three
        /// matching dates, so each trio starts equal but can diverge later through its setters.
        /// recipientCode and gosContract are not read from the row and stay null.
        /// </summary>
        public BrameRio(DataRow row)
        {
            //d.DOK
            documentNumber = Utils.GetString(row, "DOK");
            //d.DD
            date = Utils.GetDate(row, "DD");
            //d.KPLA
            supplier = Utils.GetString(row, "KPLA");
            //d.FIRMA
            supplierCode = Utils.GetString(row, "FIRMA");
            //d.APTEKA
            recipient = Utils.GetString(row, "APTEKA");
            //d.SUM_NDS
            vatSum = Utils.GetDecimal(row, "SUM_NDS");
            //d.SUMMA
            sum = Utils.GetDecimal(row, "SUMMA");
            //d.DOK
            incomingNumber = Utils.GetString(row, "DOK");
            //d.DD
            incomingDate = Utils.GetDate(row, "DD");
            //d.DOK
            billNumber = Utils.GetString(row, "DOK");
            //d.DD
            billDate = Utils.GetDate(row, "DD");

            // The KIZ acceptance type and code start empty, while the supplier-side KIZ code below
            // is the only KIZ value taken from the row.
            kizAcceptionType = null;
            kizCode = null;

            //d.SUBJECTID
            kizCodeSup = Utils.GetString(row, "SUBJECTID");
        }

        string supplier;
        public string Supplier
        {
            get { return supplier; }
            set { supplier = value; }
        }

        string supplierCode;
        public string SupplierCode
        {
            get { return supplierCode; }
            set { supplierCode = value; }
        }

        string recipient;
        public string Recipient
        {
            get { return recipient; }
            set { recipient = value; }
        }

        decimal vatSum;
        public decimal VatSum
        {
            get { return vatSum; }
            set { vatSum = value; }
        }

        decimal sum;
        public decimal Sum
        {
            get { return sum; }
            set { sum = value; }
        }

        string incomingNumber;
        public string IncomingNumber
        {
            get { return incomingNumber; }
            set { incomingNumber = value; }
        }

        DateTime incomingDate;
        public DateTime IncomingDate
        {
            get { return incomingDate; }
            set { incomingDate = value; }
        }

        string recipientCode;
        public string RecipientCode
        {
            get { return recipientCode; }
            set { recipientCode = value; }
        }

        string billNumber;
        public string BillNumber
        {
            get { return billNumber; }
            set { billNumber = value; }
        }

        DateTime billDate;
        public DateTime BillDate
        {
            get { return billDate; }
            set { billDate = value; }
        }

        /// <summary>
        /// Never filled from the row, so GK returns null until a caller sets it.
        /// </summary>
        string gosContract;
        /// <summary>
        /// Номер государственного контракта
        /// </summary>
        public string GK
        {
            get { return gosContract; }
            set { gosContract = value; }
        }

        short? kizAcceptionType;
        public short? KizAcceptionType
        {
            get { return kizAcceptionType; }
            set { kizAcceptionType = value; }
        }

        string kizCode;
        public string KizCode
        {
            get { return kizCode; }
            set { kizCode = value; }
        }

        string kizCodeSup;
        public string KizCodeSup
        {
            get { return kizCodeSup; }
            set { kizCodeSup = value; }
        }

        #endregion

        /// <summary>
        /// Copies only the numbers, dates and the two supplier sums; supplier, recipient and bill
        /// fields are not transferred. With the constructor's values, INCOMING_NUMBER and
        /// INCOMING_BILL_NUMBER both hold the DOK value unless IncomingNumber was reassigned first.
        /// </summary>
        public INVOICE GetInvoice()
        {
            INVOICE invoice = new INVOICE();
            invoice.INCOMING_NUMBER = this.DocumentNumber; // DOK
            invoice.INCOMING_DATE = this.Date; // DD
            invoice.INCOMING_BILL_NUMBER = this.IncomingNumber; // DOK
            invoice.INCOMING_BILL_DATE = this.IncomingDate; // DD
            invoice.SUM_SUPPLIER = this.Sum; // SUMMA
            invoice.SVAT_SUPPLIER = this.VatSum; // SUM_NDS
            return invoice;
        }
    }
}
