/*
 * Holds one goods line of the XML format and converts it into the program's records. Unlike the
 * SST item, all sums and the VAT rate are taken as given from the properties rather than computed.
 * FillGoods adds the barcode to the goods card when it is missing. FillInvoiceItem copies values
 * into an invoice line. GetSeries builds a series with its certificates, and GetRegCert returns a
 * registration certificate only when a name was supplied.
 */
using System;
using System.Collections.Generic;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.CommonEx.Series.New.BusinessObject;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.XML
{
    class XMLDigitalInvoiceItem : DigitalInvoiceItemBase, IDigitalInvoiceItem, IInvoiceItemMethods
    {
        /// <summary>
        /// Created with the item and exposed read-only; GetSeries turns each entry into a
        /// CERTIFICATE.
        /// </summary>
        private readonly List<XMLDigitalInvoiceCertificate> certificates=new List<XMLDigitalInvoiceCertificate>();
        public string GoodsCode { get; set; }

        public string Goods { get; set; }

        public string Manufacturer { get; set; }

        public string Country { get; set; }

        public decimal Quantity { get; set; }

        public string Series { get; set; }

        public decimal SupplierPrice { get; set; }

        public decimal SupplierPriceWithoutVat { get; set; }

        public decimal ManufacturerPriceWithoutVat { get; set; }

        /// <summary>
        /// Only writable through BarCode, so both names always hold the same value.
        /// </summary>
        public string Barcode { get; private set; }

        /// <summary>
        /// Setter for Barcode, which has a private setter; the value is also copied to the invoice
        /// line in FillInvoiceItem.
        /// </summary>
        public string BarCode
        {
            get { return Barcode;}
            set { Barcode = value; }
        }
        

        public decimal SupplierVat { get; set; }

        public string Gtd { get; set; }

        public DateTime BestBefore { get; set; }

        public decimal SupplierAdprice { get; set; }

        public decimal SupplierSum { get; set; }

        public decimal SupplierVatSum { get; set; }

        public decimal SupplierSumVat { get; set; }

        public bool? Important { get; set; }

        public decimal? RegisterPrice { get; set; }

        public string RegCertName { get; set; }
        public DateTime RegCertDate { get; set; }
        public string RegCertOrgan { get; set; }

        /// <summary>
        /// This format supplies no per-item margins, so consumers always get null.
        /// </summary>
        public IEnumerable<KeyValuePair<int, Tuple<decimal, decimal, decimal>>> SupplierMargins { get { return null; } }

        public List<XMLDigitalInvoiceCertificate> Certificates
        {
            get { return certificates; }
        }

        public string GTIN { get; set; }

        public bool? IsKiz { get; set; }
        public List<ralraRex.Common.DigitalInvoice.Interfaces.Kiz> Kizes { get; set; }

        public DateTime? PRODUCER_RELEASE_DATE { get; set; }

        public string GKCode { get; set; }

        /// <summary>
        /// Whitespace-only barcodes are skipped. Matching is trimmed and case-sensitive, and the
        /// new code is stored untrimmed.
        /// </summary>
        private void AddBarCode(GOODS g)
        {
            if (Barcode != null && !String.IsNullOrEmpty(Barcode.Trim()))
            {
                var findBarcode = false;

                foreach (BAR_CODE bar_code in g.BARCODELIST)
                {
                    if ((object)bar_code != null && bar_code.CODE != null && !String.IsNullOrEmpty(bar_code.CODE.Trim()) &&
                        bar_code.CODE.Trim().Equals(Barcode.Trim()))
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
                            CODE = Barcode
                        };

                    g.BARCODELIST.Add(bar_code);
                }
            }
        }

        /// <summary>
        /// ID_GOODS must already be set on the item, because the scaling ratio is looked up from
        /// it.
        /// </summary>
        public void FillInvoiceItem(INVOICE_ITEM item, long idSeries, Guid idRegCert)
        {
            item.ID_SERIES = idSeries;
            item.ID_SCALING_RATIO = GetScalingRatioId(item.ID_GOODS);
            item.PRODUCER_PRICE = ManufacturerPriceWithoutVat;
            item.QUANTITY = Quantity;
            item.SUPPLIER_ADPRICE = SupplierAdprice;
            item.SUPPLIER_PRICE = SupplierPriceWithoutVat;
            item.SUPPLIER_PRICE_VAT = SupplierPrice;
            // Sums come straight from the source. Example: quantity 3 with a supplied SupplierSum
            // of 31.00 stores 31.00 even though the price is 10.50.
            item.SUPPLIER_SUM = SupplierSum;
            item.SUPPLIER_SUM_VAT = SupplierSumVat;
            item.SUPPLIER_VAT = SupplierVat;
            item.SUPPLIER_VAT_SUM = SupplierVatSum;
            item.BAR_CODE = BarCode;
            item.GTD_NUMBER = Gtd;
            item.ID_REG_CERT_GLOBAL = idRegCert;
            // A missing release date leaves the item's existing value in place.
            if (PRODUCER_RELEASE_DATE != null)
            {
                item.PRODUCER_RELEASE_DATE = PRODUCER_RELEASE_DATE.Value;
            }
        }

        /// <summary>
        /// A name of null, empty or only spaces yields null. Otherwise a new REG_CERT is built with
        /// the date and issuing organ as given.
        /// </summary>
        public REG_CERT GetRegCert()
        {
            if (!string.IsNullOrEmpty((RegCertName ?? string.Empty).Trim()))
            {
                var regCert = new REG_CERT
                  {
                      NAME = RegCertName,
                      DATE = RegCertDate,
                      ORGAN = RegCertOrgan
                  };
                return regCert;
            }
            return null;
        }

        public void FillGoods(GOODS g)
        {
            AddBarCode(g);
        }

        /// <summary>
        /// BestBefore is not nullable here, so an unset value reaches the series as
        /// DateTime.MinValue.
        /// </summary>
        public SERIES GetSeries(long idGoods)
        {
            var series = new SERIES
                         {
                             ID_GOODS = idGoods,
                             SERIES_NUMBER = Series,
                             BEST_BEFORE = BestBefore
                         };

            foreach (XMLDigitalInvoiceCertificate certificate in certificates)
            {
                // Unlike SST certificates, these also carry an end date.
                var cert = new CERTIFICATE()
                           {
                               CERT_DATE = certificate.CertDate,
                               CERT_END_DATE = certificate.CertEndDate,
                               CERT_NUMBER = certificate.CertNumber,
                               ISSUED_BY = certificate.CertIssuedBy
                           };

                series.Certificates.Add(cert);
            }

            return series;
        }
    }

}
