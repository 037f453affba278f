/*
 * Holds one line of a PD invoice and turns it into database objects. PDReader sets the goods,
 * price, quantity, series and certificate data. FillGoods then adds the manufacturer barcode to a
 * goods record, and GetSeries builds a SERIES with its certificates. FillInvoiceItem copies
 * quantities and prices onto an INVOICE_ITEM, using the series id and registration certificate id
 * passed in. Scaling ratio and tax type come from base class helpers, and GetRegCert always
 * returns null, so no registration certificate is built from this item.
 */
using System;
using System.Collections.Generic;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.CommonEx.Series.New.BusinessObject;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.CommonEx;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.PD
{
    using Kiz = ralraRex.Common.DigitalInvoice.Interfaces.Kiz;
    internal class PDDigitalInvoiceItem : DigitalInvoiceItemBase, IDigitalInvoiceItem, IInvoiceItemMethods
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
        /// Filled by PDReader from the SSERIA column; GetSeries converts each entry into a
        /// CERTIFICATE.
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
        /// PDReader derives it from SupplierPrice and the VAT percent, rounded to 2 decimal places.
        /// </summary>
        public decimal SupplierPriceWithoutVat { get; set; }

        /// <summary>
        /// PDReader does not set it, so for items it reads it stays 0 and PRODUCER_PRICE is written
        /// as 0.
        /// </summary>
        public decimal ManufacturerPriceWithoutVat { get; set; }


        #endregion

        #region Из нее НЕ используется

        /// <summary>
        /// Same value as ManufacturerBarCode, which is the code AddBarCode checks against the goods
        /// record.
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
        public DateTime? PRODUCER_RELEASE_DATE { get; set; }

        /// <summary>
        /// ЖНВЛП (записываем в поле слева от EAN, должно
        /// заканчиваться "*", т.е. например 2024-1710-081 *)
        /// </summary>
        public string GKCode { get; set; }

        #endregion

        #region IDigitalInvoiceItem Members

        /// <summary>
        /// Добавляет штрих-код в справочник если его там нет
        /// </summary>
        private void AddBarCode(GOODS g)
        {
            // A null, empty or whitespace-only barcode adds nothing.
            if (ManufacturerBarCode != null && !string.IsNullOrEmpty(ManufacturerBarCode.Trim()))
            {
                bool addBarCode = false;
                // Matching trims both sides and compares case-sensitively; null entries and blank
                // codes in the list are skipped. addBarCode turns true when a match is found, so
                // the code is added only if nothing matched, and it is stored untrimmed.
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
            // Sums are derived from the values just assigned, so this order matters: quantity 3
            // with prices 100 and 110 gives SUPPLIER_SUM 300 and SUPPLIER_SUM_VAT 330.
            item.SUPPLIER_SUM = item.QUANTITY * item.SUPPLIER_PRICE;
            item.SUPPLIER_SUM_VAT = item.QUANTITY * item.SUPPLIER_PRICE_VAT;
            item.GTD_NUMBER = GTD;
            // A missing markup is stored as 0.
            item.SUPPLIER_ADPRICE = MarkUp ?? 0;
            // Reads item.ID_GOODS, so the goods id must already be set on item before this call.
            item.ID_SCALING_RATIO = GetScalingRatioId(item.ID_GOODS);

            // The tax type is looked up from the pair of prices with and without VAT, and only its
            // TAX_RATE is stored.
            var taxType = GetTaxTypeId(SupplierPrice, SupplierPriceWithoutVat);

            item.SUPPLIER_VAT = taxType.TAX_RATE;
            item.ID_SERIES = idSeries;

            item.ID_REG_CERT_GLOBAL = idRegCert;

            // Only a known release date overwrites the field; otherwise any value already on item
            // stays.
            if (PRODUCER_RELEASE_DATE != null)
                item.PRODUCER_RELEASE_DATE = (DateTime)PRODUCER_RELEASE_DATE;
        }

        public void FillGoods(GOODS g)
        {
            AddBarCode(g);
        }

        public SERIES GetSeries(long idGoods)
        {
            // A series is built only when the number is non-empty and BestBefore is set and not
            // DateTime.MinValue; in every other case the result is null.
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

                        // Missing certificate dates become DateTime.MinValue. PDReader sets no
                        // Certifier on the certificates it creates, so ISSUED_BY gets whatever
                        // PDCertificate holds for it.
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

        public REG_CERT GetRegCert()
        {
            return null;
        }

        #endregion
    }
}
