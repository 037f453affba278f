/*
 * Holds the values of one DBF invoice row and copies them into the application's business objects.
 * It can fill an INVOICE_ITEM with quantities, prices, sums and identifiers, and add the
 * manufacturer barcode to a GOODS barcode list when that code is missing. It can also build a
 * SERIES with an attached CERTIFICATE. Several interface members (Important, SupplierMargins,
 * GetRegCert) return null, because the DBF layout carries no such data.
 */
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.CommonEx.Series.New.BusinessObject;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using System;
using System.Collections.Generic;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.DBF
{
    internal class DBFDigitalInvoiceItem : DigitalInvoiceItemBase, IDigitalInvoiceItem, IInvoiceItemMethods
    {
        public string GoodsCode { get; set; }

        public string Goods { get; set; }

        public decimal Quantity { get; set; }

        public decimal SupplierPrice { get; set; }

        public decimal SupplierPriceWithoutVat { get; set; }

        public decimal ManufacturerPrice { get; set; }

        public decimal ManufacturerPriceWithoutVat { get; set; }

        public string Barcode { get; private set; }

        public decimal SupplierSumWithoutVat { get; set; }

        public decimal SupplierVatRate { get; set; }

        public decimal SupplierSum { get; set; }
        public decimal MarkUp { get; set; }

        public decimal? RegisterPrice { get; set; }

        public DateTime? RegistrationDate { get; set; }

        public string Series { get; set; }

        public DateTime BestBefore { get; set; }

        public string CertificateNumber { get; set; }

        public string IssuedBy { get; set; }

        public DateTime CertificationEndDate { get; set; }

        public string GTD { get; set; }

        public string Manufacturer { get; set; }

        public string Country { get; set; }

        /// <summary>
        /// Public read/write alias for Barcode, whose own setter is private. Code outside the class
        /// sets the barcode through this property.
        /// </summary>
        public string ManufacturerBarCode
        {
            get
            {
                return Barcode;
            }
            set
            {
                Barcode = value;
            }
        }

        public bool? Important
        {
            get
            {
                return null;
            }
        }

        public decimal SupplierVat { get; set; }

        public string GTIN { get; private set; }

        public bool? IsKiz { get; private set; }
        public List<Common.DigitalInvoice.Interfaces.Kiz> Kizes { get; set; }

        public DateTime? PRODUCER_RELEASE_DATE { get; private set; }

        public DateTime? DATE_ENTER_CIRCULATION { get; set; }

        public string GKCode { get; private set; }

        public IEnumerable<KeyValuePair<int, Tuple<decimal, decimal, decimal>>> SupplierMargins
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Does nothing when the barcode is null or whitespace. Codes are compared after trimming
        /// both sides, so " ABC " matches an existing "ABC", and no duplicate is added.
        /// g.BARCODELIST must be non-null. A new entry stores the untrimmed value under the goods'
        /// ID_GOODS.
        /// </summary>
        private void AddBarCode(GOODS g)
        {
            if (ManufacturerBarCode != null && !string.IsNullOrEmpty(ManufacturerBarCode.Trim()))
            {
                bool isFound = false;
                foreach (BAR_CODE barCode in g.BARCODELIST)
                {
                    if (barCode != null && barCode.CODE != null && !string.IsNullOrEmpty(barCode.CODE.Trim()) && barCode.CODE.Trim().Equals(ManufacturerBarCode.Trim()))
                    {
                        isFound = true;
                        break;
                    }
                }
                if (!isFound)
                {
                    BAR_CODE barCode = new BAR_CODE
                    {
                        ID_GOODS = g.ID_GOODS,
                        CODE = ManufacturerBarCode
                    };
                    g.BARCODELIST.Add(barCode);
                }
            }
        }

        /// <summary>
        /// item.ID_GOODS must already be set, because it feeds GetScalingRatioId. The caller
        /// supplies the series and registration certificate ids.
        /// </summary>
        public void FillInvoiceItem(INVOICE_ITEM item, long idSeries, Guid idRegCert)
        {
            item.QUANTITY = Quantity;
            // SUPPLIER_PRICE takes the price without VAT, and SUPPLIER_PRICE_VAT takes the price
            // with VAT. The sums follow the same pairing.
            item.SUPPLIER_PRICE = SupplierPriceWithoutVat;
            item.SUPPLIER_PRICE_VAT = SupplierPrice;
            item.PRODUCER_PRICE = ManufacturerPriceWithoutVat;
            item.SUPPLIER_SUM = SupplierSumWithoutVat;
            item.SUPPLIER_SUM_VAT = SupplierSum;
            item.GTD_NUMBER = GTD;
            item.SUPPLIER_ADPRICE = MarkUp;
            item.ID_SCALING_RATIO = GetScalingRatioId(item.ID_GOODS);
            // SUPPLIER_VAT receives the VAT rate (SupplierVatRate), not the SupplierVat amount.
            item.SUPPLIER_VAT = SupplierVatRate;
            item.ID_SERIES = idSeries;
            item.ID_REG_CERT_GLOBAL = idRegCert;
            
            // The two dates are copied only when present. Otherwise the values already on the item
            // are left as they are.
            if (PRODUCER_RELEASE_DATE != null)
            {
                item.PRODUCER_RELEASE_DATE = PRODUCER_RELEASE_DATE.Value;
            }
            if (DATE_ENTER_CIRCULATION != null)
            {
                item.DATE_ENTER_CIRCULATION = DATE_ENTER_CIRCULATION.Value;
            }
        }

        public void FillGoods(GOODS g)
        {
            AddBarCode(g);
        }

        /// <summary>
        /// A series is produced only when a series number exists and BestBefore differs from
        /// DateTime.MinValue, which is its unset default. Otherwise the method returns null.
        /// </summary>
        public SERIES GetSeries(long idGoods)
        {

            if (!String.IsNullOrEmpty(Series) && BestBefore != DateTime.MinValue)
            {
                var ser = new SERIES()
                {
                    ID_GOODS = idGoods,
                    SERIES_NUMBER = Series,
                    BEST_BEFORE = BestBefore
                };

                // One certificate is always attached to the series, even if the certificate fields
                // are empty.
                var cert = new CERTIFICATE()
                {
                    CERT_NUMBER = CertificateNumber,
                    ISSUED_BY = IssuedBy,
                    CERT_END_DATE = CertificationEndDate
                };

                ser.Certificates.Add(cert);
                return ser;
            }
            return null;
        }

        public REG_CERT GetRegCert()
        {
            return null;
        }

    }
}
