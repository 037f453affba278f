/*
 * Holds one cached electronic invoice as plain settable properties satisfying IDigitalInvoice,
 * together with its cache key, source file name and line list.
 */
using System;
using System.Collections.Generic;
using ralraRex.Common.DigitalInvoice.Interfaces;

namespace ralraRex.Invoice.BusinessObjects
{
    /// <summary>
    /// Электронная накладная из кэша ПН (USP_INVOICE_CACHE_LOAD): поля, которые сохраняет
    /// INVOICE_BL.SaveInvoiceCache, файл, из которого она была прочитана, и ее строки.
    /// </summary>
    public class CacheDigitalInvoice : IDigitalInvoice
    {
        /// <summary>
        /// Created with the object and never replaced, so Items always returns this same list, and
        /// callers fill it by adding to it.
        /// </summary>
        private readonly List<IDigitalInvoiceItem> items = new List<IDigitalInvoiceItem>();

        /// <summary>
        /// Cache row key; each line points back to it through its own ID_INVOICE_CACHE.
        /// </summary>
        public long ID_INVOICE_CACHE { get; set; }
        public string FILE_NAME { get; set; }

        public string DocumentNumber { get; set; }
        public DateTime Date { get; set; }
        public decimal Sum { get; set; }
        public string PayerCode { get; set; }
        public string Payer { get; set; }
        public string RecipientCode { get; set; }
        public string Recipient { get; set; }
        public string SupplierCode { get; set; }
        public string Supplier { get; set; }
        public decimal SumByItems { get; set; }
        public string MCode { get; set; }
        public string MCodeEx { get; set; }
        public string LotNum { get; set; }
        public string Consignee { get; set; }
        public string GK { get; set; }
        public string KizCode { get; set; }
        public string KizCodeSup { get; set; }
        /// <summary>
        /// Nullable, so an invoice without an acceptance type keeps null rather than zero.
        /// </summary>
        public short? KizAcceptionType { get; set; }

        public List<IDigitalInvoiceItem> Items
        {
            get { return items; }
        }
    }
}
