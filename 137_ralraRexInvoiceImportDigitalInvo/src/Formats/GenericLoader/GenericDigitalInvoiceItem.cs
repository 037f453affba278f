/*
 * Holds one line of a generically loaded electronic invoice and turns it into the stock system's
 * business objects. A reader fills the public properties and appends series to _Series. The import
 * then asks the item for its series, registration certificate and goods barcodes, and copies the
 * prices, quantities and dates onto an INVOICE_ITEM. Only the first appended series is ever used,
 * either for the Series text or for building a SERIES record.
 */
using System;
using System.Collections.Generic;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.CommonEx.Series.New.BusinessObject;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.GenericLoader
{
    using Kiz = ralraRex.Common.DigitalInvoice.Interfaces.Kiz;
    public class GenericDigitalInvoiceItem : DigitalInvoiceItemBase
        , IDigitalInvoiceItem, IInvoiceItemMethods
    {
        private readonly List<GenericSeries> series = new List<GenericSeries>();

        /// <summary>
        /// Both optional values start as null so that "not supplied" can be told apart from zero or
        /// false.
        /// </summary>
        public GenericDigitalInvoiceItem()
        {
            RegisterPrice = null;
            Important = null;
        }

        public string InternalBarcode { get; set; }

        public DateTime REG_CERT_DATE { get; set; }

        public string REG_CERT_NAME { get; set; }

        public string REG_CERT_ORGAN { get; set; }

        public string GoodsCode { get; set; }

        public string Goods { get; set; }

        public string Manufacturer { get; set; }

        public string Country { get; set; }

        public decimal Quantity { get; set; }

        public decimal ManufacturerPriceWithoutVat { get; set; }

        public decimal SupplierPriceWithoutVat { get; set; }

        public decimal SupplierPrice { get; set; }

        public decimal SupplierVat { get; set; }

        public decimal SupplierSum { get; set; }

        public decimal SupplierSumVat { get; set; }

        public decimal SupplierVatSum { get; set; }

        public string Barcode { get; set; }

        public string CdNumber { get; set; }

        /// <summary>
        ///     Признак важного для поставщика ЛС.
        /// </summary>
        public Boolean? Important { get; set; }

        /// <summary>
        ///     Цена регистрации.
        /// </summary>
        public decimal? RegisterPrice { get; set; }

        /// <summary>
        ///     Торговая надбавка поставщика
        /// </summary>
        public decimal SupplierAdprice { get; set; }

        /// <summary>
        ///     Коробка
        /// </summary>
        public string Box { get; set; }

		/// <summary>
		///     Цена РЦ С НДС
		/// </summary>
		public decimal RetailPriceVat { get; set; }

		/// <summary>
		///     Дата заявки на цену
		/// </summary>
		public DateTime DateZ { get; set; }

        #region IDIGITALITEM Members

        /// <summary>
        ///     Дата производства
        /// </summary>
        public DateTime? PRODUCER_RELEASE_DATE { get; set; }

        /// <summary>
        /// This exposes the same list that Series and GetSeries read, so a reader fills the series
        /// by adding to it rather than by setting it.
        /// </summary>
        public List<GenericSeries> _Series
        {
            get { return series; }
        }

        /// <summary>
        /// This gives the number of the first series only, or an empty string when none was read,
        /// so it never returns null.
        /// </summary>
        public string Series {
            get
            {
                if (series.Count > 0)
                {
                    return series[0].SeriaNumber;
                }

                return String.Empty;
            }
        }

        public string SupplierCode { get; set; }

        public string OrderNumber { get; set; }

		/// <summary>
		/// id контракта поставщика
		/// </summary>
		public string ProtectCode { get; set; }

	    public string GoscontractCode { get; set; }

        /// <summary>
        ///     Пары ID надбавки - значения для надбавок по разным типам ЛП
        /// </summary>
        public IEnumerable<KeyValuePair<int, Tuple<decimal, decimal, decimal>>> SupplierMargins
        {
            // This always yields null; no per-type margins are supplied by this format.
            get { return null; }
        }

        public string GTIN { get; set; }

        public Boolean? IsKiz { get; set; }

        public List<Kiz> Kizes { get; set; }

        /// <summary>
        /// Дата ввода в оборот
        /// </summary>
        public DateTime? DATE_ENTER_CIRCULATION { get; set; }

        public decimal OTHER_QTY { get; set; }

        public string GKCode { get; set; }

        /// <summary>
        /// Метод должен добавить недостающие штрихкоды
        /// </summary>
        private void AddBarCode(GOODS g)
        {
            // The barcode is skipped when it is null, empty or only whitespace. This way a blank
            // field never adds an empty barcode to the goods.
            if (Barcode != null && !String.IsNullOrEmpty(Barcode.Trim()))
            {
                Boolean found = false;
                foreach (BAR_CODE b in g.BARCODELIST)
                {
                    // Existing codes are compared after trimming, with a case-sensitive Equals.
                    // For example, a file value " 4601 " matches a stored "4601", so no duplicate
                    // is added.
                    if (b != null && b.CODE != null && !String.IsNullOrEmpty(b.CODE.Trim())
                        && b.CODE.Trim().Equals(Barcode.Trim()))
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    // The new record keeps the barcode as read, untrimmed, and is linked to the
                    // goods through its ID_GOODS.
                    BAR_CODE bc = new BAR_CODE
                    {
                        ID_GOODS = g.ID_GOODS,
                        CODE = Barcode
                    };

                    g.BARCODELIST.Add(bc);
                }
            }
        }

        /// <summary>
        /// This copies the file values onto the invoice line. The series id and registration
        /// certificate id are supplied by the caller, presumably after GetSeries and GetRegCert
        /// have been saved. The scaling ratio is looked up by the line's ID_GOODS, so that field
        /// must already be set before this call.
        /// </summary>
        public void FillInvoiceItem(INVOICE_ITEM item, long idSeries, Guid idRegCert)
        {
            item.ID_SERIES = idSeries;
            item.CODE_SUP = GoodsCode;
            item.ID_SCALING_RATIO = GetScalingRatioId(item.ID_GOODS);
            item.PRODUCER_PRICE = ManufacturerPriceWithoutVat;
            item.QUANTITY = Quantity;
            item.SUPPLIER_PRICE = SupplierPriceWithoutVat;
            item.SUPPLIER_PRICE_VAT = SupplierPrice;
            item.SUPPLIER_SUM = SupplierSum;
            item.SUPPLIER_SUM_VAT = SupplierSumVat;
            item.SUPPLIER_VAT = SupplierVat;
            item.SUPPLIER_VAT_SUM = SupplierVatSum;
            item.SUPPLIER_ADPRICE = SupplierAdprice;
            item.BAR_CODE = Barcode;
            item.GTD_NUMBER = CdNumber;
            item.ID_REG_CERT_GLOBAL = idRegCert;
            item.INTERNAL_BARCODE = InternalBarcode;
            item.BOX = Box;
            item.RETAIL_PRICE_VAT = RetailPriceVat;

            item.PROTECT_CODE = ProtectCode;
            item.DATEZ = DateZ;
            
            // The two nullable dates are written only when the file supplied them, so an absent
            // date leaves the item's existing value untouched.
            if (PRODUCER_RELEASE_DATE != null)
            {
                item.PRODUCER_RELEASE_DATE = PRODUCER_RELEASE_DATE.Value;
            }

            if (DATE_ENTER_CIRCULATION != null)
            {
                item.DATE_ENTER_CIRCULATION = DATE_ENTER_CIRCULATION.Value;
            }
        }

        /// <summary>
        /// Barcodes are the only part of the goods record that this format updates.
        /// </summary>
        public void FillGoods(GOODS g)
        {
            AddBarCode(g);
        }

        /// <summary>
        /// This returns null when the file had no series, so callers must handle a missing series.
        /// When several series were read, only the first is turned into a SERIES, together with
        /// that series' certificates.
        /// </summary>
        public SERIES GetSeries(Int64 idGoods)
        {
            if (series.Count == 0)
            {
                return null;
            }

            SERIES s = new SERIES
                       {
                           ID_GOODS = idGoods,
                           SERIES_NUMBER = series[0].SeriaNumber,
                           DATE_PRODUCTION = series[0].DateProduction,
                           BEST_BEFORE = series[0].BestBefore
                       };

            foreach (GenericCertificate c in series[0].Certificates)
            {
                // Each file certificate becomes a new CERTIFICATE, and its issuing organ is mapped
                // to ISSUED_BY.
                CERTIFICATE cs = new CERTIFICATE
                                 {
                                     CERT_DATE = c.CertDate,
                                     CERT_END_DATE = c.CertEndDate,
                                     CERT_NUMBER = c.CertNumber,
                                     ISSUED_BY = c.CertOrgan
                                 };

                s.Certificates.Add(cs);
            }

            return s;
        }

        public REG_CERT GetRegCert()
        {
            // A null name is turned into an empty string before trimming. So a missing name or one
            // made only of spaces returns null and no REG_CERT is created; the date and organ
            // alone are not enough.
            if (!String.IsNullOrEmpty((REG_CERT_NAME ?? String.Empty).Trim()))
            {
                REG_CERT rc = new REG_CERT
                              {
                                  NAME = REG_CERT_NAME,
                                  DATE = REG_CERT_DATE,
                                  ORGAN = REG_CERT_ORGAN
                              };

                return rc;
            }

            return null;
        }
        #endregion
    }
}
