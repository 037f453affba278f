/*
 * Reads electronic invoices whose layout is described by an XML settings file. A mapper loaded
 * from that file converts any input file into a normalised XML document. The reader then walks
 * /DOC/INVOICE, ITEMS/ITEM, SERIES/SERIA and CERTIFICATES/CERTIFICATE, filling one generic invoice
 * with its items, series and certificates. When the document total including VAT is missing, it is
 * derived either from the header sums or from the item values.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Text;
using ralraRex.Common.DigitalInvoice;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.GenericInvoiceLoader;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Xml;
using System.Data.SqlClient;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.GenericLoader
{
    /// <summary> 
    /// Конфигурируемая загрузка электронных накладных. 
    ///  Маппинг на конфигурационный файл выполняется в классе, реализующем метод Process интерфейса IMapperHandler 
    /// </summary> 
    class GenericReader : DigitalInvoiceReaderBase
    {
        private readonly BaseMapper mapper;

        public GenericReader(ImportArgs pSupplier)
            : base(pSupplier)
        {
            // Without a settings path the mapper stays null, and Read then returns an empty list
            // for every file.
            if (!String.IsNullOrEmpty(ImportArgs.XmlSettingsPath))
            {
                mapper = BaseMapper.Load(ImportArgs.XmlSettingsPath);
            }
        }

        /// <summary>
        /// Every file name is accepted; which files can be read is decided by the mapper's output,
        /// not by the extension.
        /// </summary>
        public override string FileMask
        {
            get { return "*.*"; }
        }

        public override IList<IDigitalInvoice> Read(string filePath, ParentContextData data)
        {
            if (mapper == null)
            {
                return new List<IDigitalInvoice>();
            }

            // At most one invoice is produced per file. A missing DOC root or INVOICE node gives
            // an empty list rather than an error.
            XmlDocument doc = mapper.Process(filePath);

            XmlNode node = doc.SelectSingleNode("/DOC");
            if (node == null)
            {
                return new List<IDigitalInvoice>();
            }

            XmlNode invoiceNode = node.SelectSingleNode("INVOICE");
            if (invoiceNode == null)
            {
                return new List<IDigitalInvoice>();
            }

            GenericDigitalInvoice gdi = new GenericDigitalInvoice();
            ReadInvoice(gdi, invoiceNode);
            return new List<IDigitalInvoice> { gdi };
        }

        private void ReadInvoice(GenericDigitalInvoice invoice, XmlNode node)
        {
            // Items are read before the header because the SumByItems fallback below needs them.
            XmlNodeList itemNodes = node.SelectNodes("ITEMS/ITEM");
            foreach (XmlNode n in itemNodes)
            {
                GenericDigitalInvoiceItem gdii = new GenericDigitalInvoiceItem();
                ReadInvoiceItem(gdii, n);
                invoice.Items.Add(gdii);
            }

            invoice.SumByItems = CalcSumByItems(invoice);

            invoice.DocumentNumber = Utils.GetString(node, "DOC_NUMBER");
            invoice.Date = Utils.GetDate(node, "DOC_DATE");
            invoice.Sum = Utils.GetDecimal(node, "DOC_SUM");
            invoice.VatSum = Utils.GetDecimal(node, "DOC_VAT_SUM");
            decimal sumVat = Utils.GetDecimal(node, "DOC_SUM_VAT");
            // The fallback applies only when DOC_SUM_VAT is zero or absent. For example, with Sum
            // 1000 and VatSum 180 it becomes 1180. A negative VatSum, or a negative Sum, leaves it
            // at zero, and a zero Sum falls back to the total computed from the items.
            if (sumVat == 0)
            {
                if (invoice.Sum > 0)
                {
                    if (invoice.VatSum > 0 || invoice.VatSum == 0)
                    {
                        sumVat = invoice.Sum + invoice.VatSum;
                    }
                }
                else if (invoice.Sum == 0)
                {
                    sumVat = invoice.SumByItems;
                }
            }

            invoice.SumVat = sumVat;
            invoice.PayerCode = Utils.GetString(node, "PAYER_CODE");
            invoice.Payer = Utils.GetString(node, "PAYER_NAME");
            invoice.RecipientCode = Utils.GetString(node, "RECIPIENT_CODE");
            invoice.Recipient = Utils.GetString(node, "RECIPIENT_NAME");
            invoice.SupplierCode = Utils.GetString(node, "SUPPLER_CODE");
            invoice.Supplier = Utils.GetString(node, "SUPPLER_NAME");
            invoice.ContrNum = Utils.GetString(node, "CONTR_NUM");
            var contrDate = Utils.GetDate(node, "CONTR_DATE");
            // A MinValue date is treated as absent, so ContrDate is set only when the file gave a
            // contract date.
            if (contrDate != DateTime.MinValue)
                invoice.ContrDate = contrDate;
        }

        /// <summary>
        /// расчет общей суммы накладной по позициям - если сумма не задана в файле
        /// </summary>
        private decimal CalcSumByItems(GenericDigitalInvoice invoice)
        {
            // Only the first item that meets any of the three tests decides the method. Within
            // that item, the tests are checked in order: the line sum with VAT, then the price
            // with VAT times quantity, then the price without VAT with the VAT rate applied.
            // Because each test breaks the loop, at most one flag is set and at most one summing
            // loop below runs. If no item qualifies, the result is 0.
            bool hasSumVatInItems = false;
            bool hasVat = false;
            bool hasVatValues = false;
            foreach (GenericDigitalInvoiceItem it in invoice.Items)
            {
                // Есть сумма с ндс
                if (it.SupplierSumVat > 0)
                {
                    hasSumVatInItems = true;
                    break;
                }

                if (it.SupplierPrice > 0 && it.Quantity > 0)
                {
                    hasVat = true;
                    break;
                }

                if (it.SupplierVat > 0 && it.SupplierPriceWithoutVat > 0 &&
                    it.Quantity > 0)
                {
                    hasVatValues = true;
                    break;
                }
            }

            decimal sumByItems = 0;
            if (hasSumVatInItems)
            {
                foreach (GenericDigitalInvoiceItem it in invoice.Items)
                {
                    sumByItems += it.SupplierSumVat;
                }
            }
            if (hasVat)
            {
                foreach (GenericDigitalInvoiceItem it in invoice.Items)
                {
                    sumByItems += it.SupplierPrice * it.Quantity;
                }
            }
            if (hasVatValues)
            {
                foreach (GenericDigitalInvoiceItem it in invoice.Items)
                {
                    // SupplierVat is read as a percentage here. For example, price 100, VAT 10 and
                    // quantity 2 give 100 × 1.1 × 2 = 220.
                    sumByItems += it.SupplierPriceWithoutVat * (it.SupplierVat / 100 + 1) 
                        * it.Quantity;
                }
            }
            return sumByItems;
        }

        private void ReadInvoiceItem(GenericDigitalInvoiceItem item, XmlNode node)
        {
            item.GoodsCode = Utils.GetString(node, "GOODS_CODE");
            item.Goods = Utils.GetString(node, "GOODS_NAME");
            item.Manufacturer = Utils.GetString(node, "PRODUCER");
            item.Country = Utils.GetString(node, "COUNTRY");
            item.Quantity = Utils.GetDecimal(node, "QUANTITY");
            item.ManufacturerPriceWithoutVat = Utils.GetDecimal(node, "PRODUCER_PRICE");
            item.SupplierPriceWithoutVat = Utils.GetDecimal(node, "SUPPLIER_PRICE");
            item.SupplierPrice = Utils.GetDecimal(node, "SUPPLIER_PRICE_VAT");
            item.SupplierVat = Utils.GetDecimal(node, "SUPPLIER_VAT");
            item.SupplierSum = Utils.GetDecimal(node, "SUPPLIER_SUM");
            item.SupplierSumVat = Utils.GetDecimal(node, "SUPPLIER_SUM_VAT");
            item.SupplierVatSum = Utils.GetDecimal(node, "SUPPLIER_VAT_SUM");
            item.Barcode = Utils.GetString(node, "BARCODE");
            item.CdNumber = Utils.GetString(node, "CD_NUMBER");
            item.SupplierAdprice = Utils.GetDecimal(node, "SUPPLIER_ADPRICE");

            // Every SERIA node becomes its own series, in document order. Of these, only the first
            // is used later by the item's Series and GetSeries.
            XmlNodeList seriesNodes = node.SelectNodes("SERIES/SERIA");
            foreach (XmlNode n in seriesNodes)
            {
                GenericSeries series = new GenericSeries();
                ReadSeria(series, n);
                item._Series.Add(series);
            }

            // As in the header, a MinValue date means the element was missing, so the item's
            // nullable date stays null.
            var producerReleaseDate = Utils.GetDate(node, "PRODUCER_RELEASE_DATE");
            if (producerReleaseDate != DateTime.MinValue)
                item.PRODUCER_RELEASE_DATE = producerReleaseDate;

            producerReleaseDate = Utils.GetDate(node, "DATE_ENTER_CIRCULATION");
            if (producerReleaseDate != DateTime.MinValue)
                item.DATE_ENTER_CIRCULATION = producerReleaseDate;

        }

        /// <summary>
        /// Only the number, the best-before date and the certificates are read from a series node.
        /// </summary>
        private void ReadSeria(GenericSeries series, XmlNode node)
        {
            series.SeriaNumber = Utils.GetString(node, "SERIA_NUMBER");
            series.BestBefore = Utils.GetDate(node, "BEST_BEFORE");
            XmlNodeList certNodes = node.SelectNodes("CERTIFICATES/CERTIFICATE");
            foreach (XmlNode n in certNodes)
            {
                GenericCertificate certificate = new GenericCertificate();
                ReadCertificate(certificate, n);
                series.Certificates.Add(certificate);
            }
        }

        private void ReadCertificate(GenericCertificate certificate, XmlNode node)
        {
            certificate.CertNumber = Utils.GetString(node, "CERT_NUMBER");
            certificate.CertOrgan = Utils.GetString(node, "CERT_ORGAN");
            certificate.CertDate = Utils.GetDate(node, "CERT_DATE");
            certificate.CertEndDate = Utils.GetDate(node, "CERT_END_DATE");
        }
    }
}
