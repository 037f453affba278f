/*
 * Reads an XML invoice file into a single prinoToInvoice with its lines, certificates and marking
 * codes. Read loads the document, finds the INVOICE element under the XML root and hands it to
 * ReadInvoice. ReadInvoice fills the header fields and builds one item per ITEMS/ITEM child
 * through ReadInvoiceItem. ReadInvoiceItem builds certificates through ReadCertificate and, for
 * marked items, a list of Kiz entries from the SGTIN element. Every value is fetched through the
 * Utils getters by name, and the override taking ParentContextData ignores that data and delegates
 * to the one-argument Read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.DigitalInvoice;
using ralraRex.Common.DigitalInvoice;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Common;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.prinoTo
{
    /// <summary>
    /// Модуль считывания данных формата F3 TAIL
    /// </summary>
    [DigitalInvoiceReaderName("PRINOTO_LOADER", "Электронные накладные формата: F3 TAIL")]
    public class alnoTiaeader : DigitalInvoiceReaderBase
    {
        /// <summary>
        /// Passes the import arguments straight to the base reader. The class declares no fields of
        /// its own, so each Read call works only on the file it is given.
        /// </summary>
        public alnoTiaeader(ImportArgs pSupplier)
            :base(pSupplier)
        { }


        /// <summary>
        /// Маска для DigitalInvoiceReaderName
        /// </summary>
        public override string FileMask
        {
            get
            {
                // Any .xml file matches this pattern, so whether a file really holds an invoice is
                // decided by its content in Read, not by its name.
                return "*.xml";
            }
        }


        /// <summary>
        /// Чтение файла
        /// </summary>
        /// <param name="filePath">путь к файл</param>
        /// <returns>Список электронных накладных</returns>
        public IList<IDigitalInvoice> Read(string filePath)
        {
            XmlDocument document = new XmlDocument();
            // Clearing the resolver stops the document from fetching external DTDs or entities
            // while loading. Load throws on a missing file or malformed XML, and that exception
            // reaches the caller unchanged.
            document.XmlResolver = null;
            document.Load(filePath);

            // The path is absolute and case-sensitive: the root must be named XML and contain
            // INVOICE. Only the first INVOICE is taken, so a file with several yields one invoice.
            XmlNode nodeInvoice = document.SelectSingleNode("/XML/INVOICE");
            // A file without that element is not an error: it produces an empty list, so an
            // unrelated .xml file matching the mask yields no invoices.
            if (nodeInvoice == null)
                return new List<IDigitalInvoice>(); 

            prinoToInvoice invoice = new prinoToInvoice();
            ReadInvoice(invoice, nodeInvoice);
        
            return new List<IDigitalInvoice>(new IDigitalInvoice[] { invoice });
        }


        /// <summary>
        /// Получить заполненную информацию о накладной
        /// </summary>
        /// <param name="invoice">Накладная</param>
        /// <param name="node">Корневой элемент xmlElement</param>
        private void ReadInvoice( prinoToInvoice invoice, XmlNode node )
        {
            invoice.SUPPLIER_NAME = Utils.GetString( node, "SUPPLIER_NAME" );
            invoice.SVAT_SUPPLIER = Utils.GetDecimal( node, "SVAT_SUPPLIER" );
            invoice.SUM_SUPPLIER = Utils.GetDecimal( node, "SUM_SUPPLIER" );
            invoice.SVAT_RETAIL = Utils.GetDecimal( node, "SVAT_RETAIL" );
            invoice.SUM_RETAIL = Utils.GetDecimal( node, "SUM_RETAIL" );
            invoice.INCOMING_NUMBER = Utils.GetString( node, "INCOMING_NUMBER" );
            invoice.INCOMING_DATE = Utils.GetDate( node, "INCOMING_DATE" );
            invoice.INCOMING_BILL_NUMBER = Utils.GetString( node, "INCOMING_BILL_NUMBER" );
            invoice.INCOMING_BILL_DATE = Utils.GetDate( node, "INCOMING_BILL_DATE" );
            invoice.COMMENT = Utils.GetString( node, "COMMENT" );

            // The path is relative to the INVOICE node. Items are appended in document order, and
            // an invoice without ITEMS gets no items added.
            XmlNodeList nodeItems = node.SelectNodes( "ITEMS/ITEM" );
            foreach ( XmlNode nodeItem in nodeItems )
            {
                prinoToInvoiceItem item = new prinoToInvoiceItem();
                ReadInvoiceItem( item, nodeItem );

                invoice.Items.Add( item );
            }
        }

        /// <summary>
        /// Получить заполненную информацию о строке накладной
        /// </summary>
        /// <param name="item">Строка накладной</param> 
        /// <param name="node">Элемент с информацией о строке накладной</param>
        private void ReadInvoiceItem( prinoToInvoiceItem item, XmlNode node )
        {
            // NUMERATOR, DENOMINATOR and UNIT_NAME stay on the item. FillInvoiceItem later uses
            // them to look up or create a scaling ratio.
            item.NUMERATOR = Utils.GetInt( node, "NUMERATOR" );
            item.DENOMINATOR = Utils.GetInt( node, "DENOMINATOR" );
            item.UNIT_NAME = Utils.GetString( node, "UNIT_NAME" );
            item.GOODS_CODE = Utils.GetString( node, "GOODS_CODE" );
            item.GOODS = Utils.GetString( node, "GOODS" );
            item.PRODUCER = Utils.GetString( node, "PRODUCER" );
            item.COUNTRY = Utils.GetString( node, "COUNTRY" );
            item.IMPORTANT = Utils.GetBool( node, "IMPORTANT" );
            item.REGISTER_PRICE = Utils.GetDecimal( node, "REGISTER_PRICE" );
            item.REGISTRATION_DATE = Utils.GetDate( node, "REGISTRATION_DATE" );
            item.QUANTITY = Utils.GetDecimal( node, "QUANTITY" );
            item.PRODUCER_PRICE = Utils.GetDecimal( node, "PRODUCER_PRICE" );
            item.SUPPLIER_VAT_PER_UNIT = Utils.GetDecimal( node, "SUPPLIER_VAT_PER_UNIT" );
            item.SUPPLIER_ADPRICE = Utils.GetDecimal( node, "SUPPLIER_ADPRICE" );
            item.SUPPLIER_PRICE = Utils.GetDecimal( node, "SUPPLIER_PRICE" );
            item.SUPPLIER_VAT = Utils.GetDecimal( node, "SUPPLIER_VAT" );
            item.SUPPLIER_PRICE_VAT = Utils.GetDecimal( node, "SUPPLIER_PRICE_VAT" );
            item.SUPPLIER_SUM = Utils.GetDecimal( node, "SUPPLIER_SUM" );
            item.SUPPLIER_VAT_SUM = Utils.GetDecimal( node, "SUPPLIER_VAT_SUM" );
            item.SUPPLIER_SUM_VAT = Utils.GetDecimal( node, "SUPPLIER_SUM_VAT" );
            item.RETAIL_ADPRICE = Utils.GetDecimal( node, "RETAIL_ADPRICE" );
            item.RETAIL_PRICE = Utils.GetDecimal( node, "RETAIL_PRICE" );
            item.RETAIL_VAT = Utils.GetDecimal( node, "RETAIL_VAT" );
            item.RETAIL_PRICE_VAT = Utils.GetDecimal( node, "RETAIL_PRICE_VAT" );
            item.RETAIL_SUM = Utils.GetDecimal( node, "RETAIL_SUM" );
            item.RETAIL_VAT_SUM = Utils.GetDecimal( node, "RETAIL_VAT_SUM" );
            item.RETAIL_SUM_VAT = Utils.GetDecimal( node, "RETAIL_SUM_VAT" );
            item.SERIES_NUMBER = Utils.GetString( node, "SERIES_NUMBER" );
            item.BEST_BEFORE = Utils.GetDate( node, "BEST_BEFORE" );
            item.GTD_NUMBER = Utils.GetString( node, "GTD_NUMBER" );
            item.BAR_CODE = Utils.GetString( node, "BAR_CODE" );
            // The value read here decides further down whether GTIN and marking codes are read at
            // all.
            item.IsKiz = Utils.GetBool( node, "IS_KIZ" );
            // A date equal to DateTime.MinValue is treated as absent. PRODUCER_RELEASE_DATE then
            // stays null, so FillInvoiceItem skips it instead of writing the minimum date.
            var date = Utils.GetDate( node, "PRODUCER_RELEASE_DATE" );
            if( date != DateTime.MinValue)
            {
                item.PRODUCER_RELEASE_DATE = date;
            }

            // Each CERTIFICATE under CERTIFICATES becomes a prinoToCert, kept in document order.
            // GetSeries later copies these onto the series.
            XmlNodeList listCertificates = node.SelectNodes( "CERTIFICATES/CERTIFICATE" );
            foreach ( XmlNode nodeCertificate in listCertificates )
            {
                prinoToCert certificate = new prinoToCert();
                ReadCertificate( certificate, nodeCertificate );

                item.Certificates.Add( certificate );
            }

            // The comparison with true is needed because IsKiz is bool?. When the flag is false,
            // GTIN and Kizes are never assigned, so Kizes stays null rather than becoming an empty
            // list.
            if ( item.IsKiz == true )
            {
                item.GTIN = Utils.GetString( node, "GTIN" );
                item.Kizes = new List<Common.DigitalInvoice.Interfaces.Kiz>();

                // Only the first SGTIN child of the item is used. Item(0) returns null when there
                // is none, which leaves Kizes as an empty list.
                var sgtins = node.SelectNodes("SGTIN").Item( 0 );
                if ( sgtins != null )
                {
                    // Every child element of SGTIN, whatever its name, gives one Kiz. Its inner
                    // text serves as both the SGTIN identifier and the barcode, and all entries
                    // share the item's GTIN. Example: an SGTIN element with three children yields
                    // three Kiz entries.
                    foreach(var sgtinList in sgtins.SelectNodes("*"))
                    {
                        var sgtinNode = sgtinList as XmlNode;
                        var sgtinString = sgtinNode.InnerText;
                        var sgtin = new SGTIN();
                        sgtin.SGTIN_IDENTIFIER = sgtinString;
                        item.Kizes.Add( new Common.DigitalInvoice.Interfaces.Kiz { SGtin = sgtin, Gtin = item.GTIN, Barcode = sgtinString } );
                    }
                }
            }
        }


        /// <summary>
        /// Получить заполненную информацию о сертификате
        /// </summary>
        /// <param name="certificate">Сертификат</param>
        /// <param name="node">Элемент с информацией о сертификате</param>
        private void ReadCertificate( prinoToCert certificate, XmlNode node )
        {
            // Values are copied as read and no emptiness check is made. A CERTIFICATE element with
            // no children still adds a certificate to the item.
            certificate.CERT_NUMBER = Utils.GetString( node, "CERT_NUMBER" );
            certificate.CERT_ORGAN = Utils.GetString( node, "CERT_ORGAN" );
            certificate.CERT_DATE = Utils.GetDate( node, "CERT_DATE" );
            certificate.CERT_END_DATE = Utils.GetDate( node, "CERT_END_DATE" );
        }

        /// <summary>
        /// Чтение файла
        /// </summary>
        /// <param name="filePath">Путь к файлу</param>
        /// <param name="data">Данные из сопоставлений</param>
        public override IList<IDigitalInvoice> Read(string filePath, ParentContextData data)
        {
            // The mapping data is not used by this format and is dropped here.
            return Read( filePath );
        }

    }
}
