/*
 * Holds one cached invoice line as plain settable properties implementing IDigitalInvoiceItem;
 * nothing here is computed except the supplier margins, which are fixed.
 */
using System;
using System.Collections.Generic;
using ralraRex.Common.DigitalInvoice.Interfaces;

namespace ralraRex.Invoice.BusinessObjects
{
    /// <summary>
    /// Строка электронной накладной из кэша ПН; ID_INVOICE_CACHE связывает ее с накладной.
    /// Наценки поставщика в кэше не хранятся.
    /// </summary>
    public class CacheDigitalInvoiceItem : IDigitalInvoiceItem
    {
        public long ID_INVOICE_CACHE { get; set; }

        public string GoodsCode { get; set; }
        public string Goods { get; set; }
        public string Manufacturer { get; set; }
        public string Country { get; set; }
        public decimal Quantity { get; set; }
        public string Series { get; set; }
        public decimal SupplierPrice { get; set; }
        public decimal SupplierPriceWithoutVat { get; set; }
        public decimal ManufacturerPriceWithoutVat { get; set; }
        public string Barcode { get; set; }
        /// <summary>
        /// Important, RegisterPrice and IsKiz are nullable, so a line can leave them unknown
        /// instead of false or zero.
        /// </summary>
        public bool? Important { get; set; }
        public decimal? RegisterPrice { get; set; }
        public decimal SupplierVat { get; set; }
        public bool? IsKiz { get; set; }
        public string GTIN { get; set; }
        /// <summary>
        /// Kizes has no initial value, so it stays null until assigned, and code reading it must
        /// allow for that.
        /// </summary>
        public List<ralraRex.Common.DigitalInvoice.Interfaces.Kiz> Kizes { get; set; }
        public DateTime? PRODUCER_RELEASE_DATE { get; set; }
        public string GKCode { get; set; }

        /// <summary>
        /// Always null rather than an empty sequence, so enumerating it without a null check
        /// throws.
        /// </summary>
        public IEnumerable<KeyValuePair<int, Tuple<decimal, decimal, decimal>>> SupplierMargins
        {
            get { return null; }
        }
    }
}
