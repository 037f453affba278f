/*
 * Holds one invoice line of the STOKOL variant of the PD format and converts it into database
 * objects, with the same behaviour as the PD item. Goods, price, quantity, series and certificate
 * data are set from outside. FillGoods registers the manufacturer barcode on a goods record, and
 * GetSeries builds a SERIES with CERTIFICATE children. FillInvoiceItem writes quantities, prices
 * and sums onto an INVOICE_ITEM, using the series id and registration certificate id passed in.
 * Tax type and scaling ratio come from base class helpers, and GetRegCert always returns null.
 */
using System;
using System.Collections.Generic;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.CommonEx.Series.New.BusinessObject;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.CommonEx;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.PD.STOKOL
{
    using Kiz = ralraRex.Common.DigitalInvoice.Interfaces.Kiz;
    internal class PDDigitalInvoiceItemSTOKOL : DigitalInvoiceItemBase, IDigitalInvoiceItem, IInvoiceItemMethods
    {

        #region ИСпользуется из этой структуры

        public string GoodsCode { get; set; }

        public string Goods { get; set; }

        public string Manufacturer { get; set; }

        public string Country { get; set; }

        public string ManufacturerBarCode { get; set; }

        public decimal Quantity { get; set; }

        public string Series { get; set; }

        public DateTime? BestBefore { get; set; }

        /// <summary>
        /// Holds PDCertificate entries, the same type the PD item uses; GetSeries converts each one
        /// into a CERTIFICATE.
        /// </summary>
        private readonly List<PDCertificate> _certificates = new List<PDCertificate>();

        public List<PDCertificate> Certificates
        {
            get { return _certificates; }
        }

        public decimal? MarkUp { get; set; }

        /// <summary>
        /// Сумма со всеми налогами
        /// </summary>
        public decimal SupplierPrice { get; set; }

        /// <summary>
        /// FillInvoiceItem stores it as SUPPLIER_PRICE and passes it, together with SupplierPrice,
        /// to the tax type lookup.
        /// </summary>
        public decimal SupplierPriceWithoutVat { get; set; }

        /// <summary>
        /// Written to PRODUCER_PRICE as is, and 0 unless something sets it.
        /// </summary>
        public decimal ManufacturerPriceWithoutVat { get; set; }


        #endregion

        #region Из нее НЕ используется

        /// <summary>
        /// Same value as ManufacturerBarCode, the code AddBarCode registers.
        /// </summary>
        public string Barcode
        {
            get { return ManufacturerBarCode; }
        }

        public string GTD { get; set; }

        public DateTime? RegistrationDate { get; set; }

        public Decimal? RegistrationPrice { get; set; }

        public bool? Important
        {
            get { return null; }
        }

        public decimal? RegisterPrice
        {
            get { return RegistrationPrice; }
        }

        public IEnumerable<KeyValuePair<int, Tuple<decimal, decimal, decimal>>>
            SupplierMargins
        {
            get { return null; }
        }

        public decimal SupplierVat { get; set; }

        #endregion

        #region IdigitalInvoice members

        /// <summary>
        /// код gtin
        /// </summary>
        public string GTIN { get; private set; }

        /// <summary>
        /// Признак кижности
        /// </summary>
        public bool? IsKiz { get; private set; }

        /// <summary>
        /// Набор кижей для продукции
        /// </summary>
        public List<Kiz> Kizes { get; set; }

        /// <summary>
        /// Дата выпуска. Передается при печати сопроводительного документа
        /// </summary>
        public DateTime? PRODUCER_RELEASE_DATE { get; private set; }

        /// <summary>
        /// ЖНВЛП (записываем в поле слева от EAN, должно
        /// заканчиваться "*", т.е. например 2024-1710-081 *)
        /// </summary>
        public string GKCode { get; private set; }

        #endregion

        #region IDigitalInvoiceItem Members

        /// <summary>
        /// Добавляет штрих-код в справочник если его там нет
        /// </summary>
        private void AddBarCode(GOODS g)
        {
            // A null, empty or whitespace-only barcode leaves the goods record unchanged.
            if (ManufacturerBarCode != null && !string.IsNullOrEmpty(ManufacturerBarCode.Trim()))
            {
                bool addBarCode = false;
                // Codes are trimmed on both sides and compared case-sensitively, and null or blank
                // entries are skipped. addBarCode becomes true on a match, so a new BAR_CODE is
                // added only when none matched, and it is stored with the untrimmed value.
                foreach (BAR_CODE code in g.BARCODELIST)
                {
                    if (code != null && code.CODE != null && !string.IsNullOrEmpty(code.CODE.Trim())
                        && code.CODE.Trim().Equals(ManufacturerBarCode.Trim()))
                    {
                        addBarCode = true;
                        break;
                    }
                }
                if (!addBarCode)
                {
                    BAR_CODE code = new BAR_CODE
                    {
                        ID_GOODS = g.ID_GOODS,
                        CODE = ManufacturerBarCode
                    };

                    g.BARCODELIST.Add(code);
                }
            }
        }

        public void FillInvoiceItem(INVOICE_ITEM item, long idSeries, Guid idRegCert)
        {
            item.QUANTITY = Quantity;
            item.SUPPLIER_PRICE = SupplierPriceWithoutVat;
            item.SUPPLIER_PRICE_VAT = SupplierPrice;
            item.PRODUCER_PRICE = ManufacturerPriceWithoutVat;
            // Both sums use the prices just assigned: quantity 2 with prices 50 and 55 gives
            // SUPPLIER_SUM 100 and SUPPLIER_SUM_VAT 110.
            item.SUPPLIER_SUM = item.QUANTITY * item.SUPPLIER_PRICE;
            item.SUPPLIER_SUM_VAT = item.QUANTITY * item.SUPPLIER_PRICE_VAT;
            item.GTD_NUMBER = GTD;
            // A missing markup becomes 0.
            item.SUPPLIER_ADPRICE = MarkUp ?? 0;
            // The lookup reads item.ID_GOODS, which must be filled before this method runs.
            item.ID_SCALING_RATIO = GetScalingRatioId(item.ID_GOODS);

            // The tax type is chosen from the prices with and without VAT, and only its rate is
            // copied to the item.
            var taxType = GetTaxTypeId(SupplierPrice, SupplierPriceWithoutVat);

            item.SUPPLIER_VAT = taxType.TAX_RATE;
            item.ID_SERIES = idSeries;

            item.ID_REG_CERT_GLOBAL = idRegCert;

            // Without a release date, the item's existing value is left alone.
            if (PRODUCER_RELEASE_DATE != null)
                item.PRODUCER_RELEASE_DATE = (DateTime)PRODUCER_RELEASE_DATE;
        }

        public void FillGoods(GOODS g)
        {
            AddBarCode(g);
        }

        public SERIES GetSeries(long idGoods)
        {
            // All three checks must pass: non-empty series number, BestBefore present and not
            // DateTime.MinValue; otherwise null is returned and no certificates are converted.
            if (!String.IsNullOrEmpty(Series))
            {
                if (BestBefore != null)
                {
                    if (BestBefore != DateTime.MinValue)
                    {
                        var series = new SERIES()
                        {
                            ID_GOODS = idGoods,
                            SERIES_NUMBER = Series,
                            BEST_BEFORE = BestBefore.Value,
                        };

                        // A missing issue or end date becomes DateTime.MinValue, and Certifier is
                        // copied into ISSUED_BY.
                        foreach (PDCertificate certificateItem in Certificates)
                        {
                            CERTIFICATE certificate = new CERTIFICATE
                            {
                                CERT_NUMBER = certificateItem.CertificateNumber,
                                CERT_END_DATE = certificateItem.CertificationEndDate ?? DateTime.MinValue,
                                CERT_DATE = certificateItem.CertificationDate ?? DateTime.MinValue,
                                ISSUED_BY = certificateItem.Certifier,
                            };

                            series.Certificates.Add(certificate);
                        }

                        return series;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// No registration certificate comes from this item, so callers receive null.
        /// </summary>
        public REG_CERT GetRegCert()
        {
            return null;
        }

        #endregion
    }
}
