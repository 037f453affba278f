/*
 * Holds one position of an invoice from electronic document exchange. The AutoMapper profile in
 * ElectronicDocumentInvoiceMap fills it, with unit prices already derived from line totals.
 * FillInvoiceItem copies the quantity and both unit prices onto an INVOICE_ITEM and computes sums
 * and VAT from them. It also sets the series and registration-certificate ids that the caller
 * passes in.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.CommonEx.Series.New.BusinessObject;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;

namespace ralraRex.Invoice.Client.ElectronicDocumentLoader
{
    /// <summary>
    /// Представляет класс позиции накладной для загрузки накладных из электронного документооборота.
    /// </summary>
    public class ElectronicDocumentInvoiceItem : DigitalInvoiceItemBase, IDigitalInvoiceItem, IInvoiceItemMethods
    {
        #region Implementation of IDigitalInvoiceItem

        /// <summary>
        /// Внутренний код товара.
        /// </summary>
        public string GoodsCode { get; internal set; }

        /// <summary>
        /// Наименование товара.
        /// </summary>
        public string Goods { get; internal set; }

        /// <summary>
        /// Изготовитель для поиска.
        /// </summary>
        public string Manufacturer { get; internal set; }

        /// <summary>
        /// Страна изготовителя.
        /// </summary>
        public string Country { get; internal set; }

        /// <summary>
        /// Количество.
        /// </summary>
        public decimal Quantity { get; internal set; }

        /// <summary>
        /// Серия.
        /// </summary>
        public string Series { get; internal set; }

        /// <summary>
        /// Цена поставщика с НДС.
        /// </summary>
        public decimal SupplierPrice { get; internal set; }

        /// <summary>
        /// Цена поставщика без учета НДС.
        /// </summary>
        public decimal SupplierPriceWithoutVat { get; internal set; }

        /// <summary>
        /// Цена производителя без учета НДС.
        /// </summary>
        public decimal ManufacturerPriceWithoutVat { get; internal set; }

        /// <summary>
        /// Штрихкод.
        /// </summary>
        public string Barcode { get; internal set; }

        /// <summary>
        /// Признак "Важнейший препарат".
        /// </summary>
        public bool? Important { get; internal set; }

        /// <summary>
        /// Регистровая цена.
        /// </summary>
        public decimal? RegisterPrice { get; internal set; }

        /// <summary>
        /// Наценки поставщика.
        /// </summary>
        public IEnumerable<KeyValuePair<int, Tuple<decimal, decimal, decimal>>> SupplierMargins { get; internal set; }

        /// <summary>
        /// НДС поставщика.
        /// </summary>
        public decimal SupplierVat { get; internal set; }

        public string GTIN { get; internal set; }
        public bool? IsKiz { get; internal set; }
    	/// <summary>
    	/// Optional. FillInvoiceItem writes it to the invoice item only when it has a value;
    	/// otherwise the item keeps whatever date it already held.
    	/// </summary>
    	public DateTime? PRODUCER_RELEASE_DATE { get; internal set; }
        public List<ralraRex.Common.DigitalInvoice.Interfaces.Kiz> Kizes { get; internal set; }
        /// <summary>
        /// Unlike the other members, this one has a public setter, so any code can assign it after
        /// mapping.
        /// </summary>
        public string GKCode { get; set; }

    	#endregion

        #region Implementation of IInvoiceItemMethods

        /// <summary>
        /// Derives every amount from the two unit prices and the quantity. For example,
        /// SupplierPrice 110, SupplierPriceWithoutVat 100 and Quantity 3 give SUPPLIER_SUM 300,
        /// SUPPLIER_SUM_VAT 330, SUPPLIER_VAT 10 per unit and SUPPLIER_VAT_SUM 30.
        /// </summary>
        public void FillInvoiceItem(INVOICE_ITEM invoiceItem, long idSeries, Guid idRegCertGlobal)
        {
            invoiceItem.QUANTITY = Quantity;
            invoiceItem.SUPPLIER_PRICE = SupplierPriceWithoutVat;
            invoiceItem.SUPPLIER_PRICE_VAT = SupplierPrice;
            invoiceItem.SUPPLIER_SUM = SupplierPriceWithoutVat * Quantity;
            invoiceItem.SUPPLIER_SUM_VAT = SupplierPrice * Quantity;
            // VAT here is an amount per unit, the difference between the two prices, rather than a
            // rate.
            invoiceItem.SUPPLIER_VAT = SupplierPrice - SupplierPriceWithoutVat;
            invoiceItem.SUPPLIER_VAT_SUM = (SupplierPrice - SupplierPriceWithoutVat) * Quantity;
            // Passes the ID_GOODS already on invoiceItem to the inherited GetScalingRatioId, so
            // the lookup works on whatever goods id the item holds at this point.
            invoiceItem.ID_SCALING_RATIO = GetScalingRatioId(invoiceItem.ID_GOODS);
            // Series and registration certificate come from the caller rather than from this
            // position's own fields.
            invoiceItem.IdSeries = idSeries;
            invoiceItem.ID_REG_CERT_GLOBAL = idRegCertGlobal;

            if (PRODUCER_RELEASE_DATE != null)
            {
            	invoiceItem.PRODUCER_RELEASE_DATE = PRODUCER_RELEASE_DATE.Value;
            }
        }


        public void FillGoods(GOODS goods)
        {
        }

        public SERIES GetSeries(long idGoods)
        {
            return null;
        }

        public REG_CERT GetRegCert()
        {
            return null;
        }
        #endregion
       
    }
}
