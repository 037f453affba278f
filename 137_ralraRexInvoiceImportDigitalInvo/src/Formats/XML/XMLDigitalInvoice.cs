/*
 * Holds the header of one digital invoice from the XML format, together with its parsed items.
 * Callers set the properties and append to Items. GetInvoice then builds an INVOICE record from
 * the date, number, total and VAT total. Supplier, payer and recipient data stay on this object
 * and are not copied into that record.
 */
using System;
using System.Collections.Generic;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.MetaData.Interfaces;


namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.XML
{
    public class XMLDigitalInvoice : IDigitalInvoice, IInvoiceMethods
    {

        /// <summary>
        /// Created once and exposed without a setter, so callers add items to this same list.
        /// </summary>
        private readonly List<IDigitalInvoiceItem> items = new List<IDigitalInvoiceItem>();

        public XMLDigitalInvoice()
        {
            // Starts the item total at zero so callers can add each item's amount to it.
            SumByItems = 0;
        }

        public string Consignee { get; set; }

        public decimal SumByItems { get; set; }

        /// <summary>
        /// MCode, MCodeEx, LotNum and SupplierCode always return null for this format.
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

        public string SupplierCode
        {
            get { return null; }
        }

        public string Supplier { get; set; }

        public string Recipient { get; set; }

        public string RecipientCode { get; set; }

        public string Payer { get; set; }

        public string PayerCode { get; set; }

        public decimal Sum { get; set; }

        public DateTime Date { get; set; }

        public string DocumentNumber { get; set; }

        public decimal SupplierSumWithoutVat { get; set; }

        public decimal SupplierVatSum { get; set; }

        public string GK { get; set; }

        public List<IDigitalInvoiceItem> Items
        {
            get { return items; }
        }

        public short? KizAcceptionType { get; set; }

        public string KizCode { get; set; }

        public string KizCodeSup { get; set; }

        /// <summary>
        /// Each call returns a new INVOICE. Only four fields are copied: SupplierSumWithoutVat, GK
        /// and the party data are not set on it.
        /// </summary>
        public INVOICE GetInvoice()
        {
            var result = new INVOICE
                             {
                                 INCOMING_DATE = Date,
                                 INCOMING_NUMBER = DocumentNumber,
                                 SUM_SUPPLIER = Sum,
                                 SVAT_SUPPLIER = SupplierVatSum
                             };

            return result;
        }
    }
}
