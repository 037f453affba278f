/*
 * Holds one parsed goods line of an SST invoice and turns it into the program's records. FillGoods
 * adds the manufacturer barcode to the goods card if it is not already there. FillInvoiceItem
 * copies quantity, prices and dates into an invoice line. It also derives the line sums and the
 * VAT rate. GetSeries builds a series record that carries the line's certificates. The SST reader
 * fills the properties first, and these methods only read them.
 */
using System;
using System.Collections.Generic;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.Series.New.BusinessObject;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.SST
{
    class SSTDigitalInvoiceItem : DigitalInvoiceItemBase, IDigitalInvoiceItem, IInvoiceItemMethods
    {
        /// <summary>
        /// Created empty with the item and exposed without a setter, so the reader appends parsed
        /// certificates to this same list.
        /// </summary>
        private readonly List<SSTCertificate> _certificates = new List<SSTCertificate>();

        public string GoodsCode { get; set; }
        
        public string Goods { get; set; }

        public string Manufacturer { get; set; }

        public string Country { get; set; }

        public string ManufacturerBarCode { get; set; }

        public decimal Quantity { get; set; }

        public string Series { get; set; }

        public DateTime? BestBefore { get; set; }

        public List<SSTCertificate> Certificates
        {
            get { return _certificates; }
        }

        public decimal? MarkUp { get; set; }

        public decimal SupplierPrice { get; set; }

        public decimal SupplierPriceWithoutVat { get; set; }

        public decimal ManufacturerPriceWithoutVat { get; set; }

        /// <summary>
        /// Read-only alias, so consumers that read Barcode see the manufacturer barcode parsed from
        /// the file.
        /// </summary>
        public string Barcode
        {
            get { return ManufacturerBarCode; }
        }
        public string GTD { get; set; }

        public DateTime? RegistrationDate { get; set; }

        public decimal? RegistrationPrice { get; set; }

        public bool? Important { get; set; }

        public decimal? RegisterPrice
        {
            get { return RegistrationPrice; }
        }

        /// <summary>
        /// This format has no per-item supplier margins, so consumers always get null here.
        /// </summary>
        public System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<int, System.Tuple<decimal, decimal, decimal>>> SupplierMargins { get { return null; } }

        public decimal SupplierVat
        {
            get;
            set;
        }

        public string GTIN { get; set; }

        public bool? IsKiz { get; set; }

        public List<ralraRex.Common.DigitalInvoice.Interfaces.Kiz> Kizes { get; set; }

        public DateTime? PRODUCER_RELEASE_DATE { get; set; }

        public DateTime? DATE_ENTER_CIRCULATION { get; set; }

        public string GKCode { get; set; }

        /// <summary>
        /// Blank or whitespace-only barcodes are ignored. The match is a trimmed, case-sensitive
        /// comparison against existing non-blank codes, and the new code is stored untrimmed.
        /// </summary>
        private void AddBarCode(GOODS g)
        {
            if (ManufacturerBarCode != null && !String.IsNullOrEmpty(ManufacturerBarCode.Trim()))
            {
                var findBarcode = false;

                foreach (BAR_CODE bar_code in g.BARCODELIST)
                {
                    if ((object)bar_code != null && bar_code.CODE != null && !String.IsNullOrEmpty(bar_code.CODE.Trim()) &&
                        bar_code.CODE.Trim().Equals(ManufacturerBarCode.Trim()))
                    {
                        findBarcode = true;
                        break;
                    }
                }

                if (!findBarcode)
                {
                    var bar_code =
                        new BAR_CODE
                        {
                            ID_GOODS = g.ID_GOODS,
                            CODE = ManufacturerBarCode
                        };

                    g.BARCODELIST.Add(bar_code);
                }
            }
        }

        /// <summary>
        /// Sums are recomputed from quantity and price instead of being read from the file.
        /// ID_GOODS must already be set on the item, because the scaling ratio is looked up from
        /// it.
        /// </summary>
        public void FillInvoiceItem(INVOICE_ITEM item, long idSeries, Guid idRegCert)
        {
            item.QUANTITY = Quantity;
            item.SUPPLIER_PRICE = SupplierPriceWithoutVat;
            item.SUPPLIER_PRICE_VAT = SupplierPrice;
            item.PRODUCER_PRICE = ManufacturerPriceWithoutVat;
            // Example: quantity 3 and price without VAT 10.50 give SUPPLIER_SUM 31.50. A price
            // with VAT of 12.60 gives SUPPLIER_SUM_VAT 37.80.
            item.SUPPLIER_SUM = item.QUANTITY * item.SUPPLIER_PRICE;
            item.SUPPLIER_SUM_VAT = item.QUANTITY * item.SUPPLIER_PRICE_VAT;
            item.GTD_NUMBER = GTD;
            // A markup column left empty in the file becomes 0 on the invoice line.
            item.SUPPLIER_ADPRICE = MarkUp ?? 0;

            item.ID_SCALING_RATIO = GetScalingRatioId(
                item.ID_GOODS);

            // The VAT rate is resolved from the pair of prices with and without VAT, not from the
            // SupplierVat property.
            var tax_type = GetTaxTypeId(SupplierPrice, SupplierPriceWithoutVat);
            item.SUPPLIER_VAT = tax_type.TAX_RATE;
            item.ID_SERIES = idSeries;
            item.ID_REG_CERT_GLOBAL = idRegCert;

            // Missing dates leave whatever value the item already holds.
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
        /// An absent best-before date becomes DateTime.MinValue, and so does an absent
        /// certification date for each certificate.
        /// </summary>
        public SERIES GetSeries(long idGoods)
        {
            var series = new SERIES
            {
                ID_GOODS = idGoods,
                SERIES_NUMBER = Series,
                BEST_BEFORE = BestBefore ?? DateTime.MinValue
            };

            // Only number, issuer and date are carried over; the certificate's SeriesNumber is not
            // copied.
            foreach (SSTCertificate sstCertificate in Certificates)
            {
                var certificate = new CERTIFICATE
                {
                    CERT_NUMBER = sstCertificate.CertificateNumber,
                    ISSUED_BY = sstCertificate.Certifier,
                    CERT_DATE = sstCertificate.CertificationDate ?? DateTime.MinValue
                };

                series.Certificates.Add(certificate);
            }

            return series;
        }

        /// <summary>
        /// SST lines carry no registration certificate data, so callers always get null.
        /// </summary>
        public REG_CERT GetRegCert()
        {
            return null;
        }
    }
}
