/*
 * Turns one XML electronic invoice file into a single digital invoice with its goods lines. The
 * file-path Read checks that the file exists and is not empty, then parses it through the stream
 * Read. If that parse throws XmlException, it passes the open stream, the context data, the path
 * and a callback to the stream Read on to FixAndRead. The stream Read loads the document and looks
 * up the supplier's contractor codes through LoadRecipientCodes. It fills the header from
 * /Документ/ЗаголовокДокумента and builds one item for each ТоварнаяПозиция, adding up SumByItems
 * as it goes. The class is registered under the reader name "XML" and picks up files with the
 * "*.xml" mask.
 */
using ralraRex.Common;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Contracts.Common.Extensions;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.DigitalInvoice;
using ralraRex.Common.DigitalInvoice;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.MetaData.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.XML
{
    /// <summary>
    /// Чтение из xml формата
    /// </summary>
    [DigitalInvoiceReaderName("XML", "Электронные накладные формата: XML Екатеринбург")]
    public class XMLReader : DigitalInvoiceReaderBase
    {
        public XMLReader(ImportArgs pSupplier)
            : base(pSupplier)
        { }

        public override string FileMask
        {
            get { return "*.xml"; }
        }

        /// <summary>
        /// Gets the recipient code from contractor BL.
        /// </summary>
        /// <param name="idSupplier">The id supplier.</param>
        /// <returns></returns>
        public IList<CONTRACTOR_CODE> LoadRecipientCodes(long idSupplier)
        {
            // An id of 0 skips the lookup and returns null, so Read then leaves RecipientCode and
            // PayerCode unset.
            if (idSupplier != 0)
            {
                CONTRACTOR_CODE_BL contractorCodeBL = (CONTRACTOR_CODE_BL)BLProvider.Instance.GetBL(typeof(CONTRACTOR_CODE_BL));
                // The filter is a condition on ID_CONTRACTOR_PROVIDER formatted with the id: 42
                // gives " ([ID_CONTRACTOR_PROVIDER] = 42)". Every matching contractor code is
                // returned, and Read uses only the first.
                var result = contractorCodeBL.List(" ([ID_CONTRACTOR_PROVIDER] = {0})".format(idSupplier));
                return result;
            }

            return null;
        }

        /// <summary>
        /// Чтение данных из файла
        /// </summary>
        /// <param name="filePath">Путь к файлу</param>
        /// <returns></returns>
        public override IList<IDigitalInvoice> Read(string filePath, ParentContextData data)
        {
            // Both the existence check and the zero-length check run before any parsing, so a
            // missing or empty file fails with its own message and not with an XmlException.
            if (!File.Exists(filePath))
                throw new FileNotFoundException("Файл не найден", filePath);
            using (var stream = new FileStream(filePath, FileMode.Open))
            {
                if (stream.Length == 0)
                {
                    throw new InvalidOperationException("Файл '{0}' пустой".format(filePath));
                }
                // Only XmlException is caught. On that error the stream, the context data, the
                // path and a callback to Read(stream) go to FixAndRead, so a second attempt runs
                // through the same mapping code, and any other exception propagates.
                try
                {
                    return Read(stream, data);
                }
                catch (XmlException)//если не валидный xml файл
                {
                    return stream.FixAndRead(data, filePath, (s, d) => Read(s, d));
                }
            }
        }

        /// <summary>
        /// Чтение из потока
        /// </summary>
        protected IList<IDigitalInvoice> Read(Stream stream, ParentContextData data)
        {
            XmlDocument document = new XmlDocument();
            document.Load(stream);

            // Codes are loaded once per document, before any node is read; they supply
            // RecipientCode and PayerCode, which the XML itself does not give.
            var recipientCodes = LoadRecipientCodes(data.IdSupplier);

            XMLDigitalInvoice digitalInvoice = new XMLDigitalInvoice();
            string xmlDocumentHeader = "/Документ/ЗаголовокДокумента";
            string xmlDocumentItem = "/Документ/ТоварныеПозиции/ТоварнаяПозиция";

            // The plain header fields are read relative to this one node, while the three
            // attribute lookups below use absolute paths built from the same header path.
            XmlNode currentNode = document.SelectSingleNode(xmlDocumentHeader);
            //Поставщик
            digitalInvoice.Supplier = Utils.GetString(currentNode, "Поставщик");
            //Получатель
            digitalInvoice.Recipient = Utils.GetString(currentNode, "Получатель");
            if (recipientCodes == null)
            {
                recipientCodes = LoadRecipientCodes(data.IdSupplier);
            }
            // Only the first contractor code is used, and the same value is written as both
            // recipient and payer code; an empty list leaves both unset.
            if (recipientCodes != null && recipientCodes.Count > 0)
            {
                digitalInvoice.RecipientCode = Utils.GetString(recipientCodes[0].CODE);
                digitalInvoice.PayerCode = digitalInvoice.RecipientCode;
            }
            //СуммаОптВклНДС
            digitalInvoice.Sum = Utils.GetDecimal(currentNode, "СуммаОптВклНДС");
            //ДатаДок
            digitalInvoice.Date = Utils.GetDate(currentNode, "ДатаДок");
            //НомерДок
            digitalInvoice.DocumentNumber = Utils.GetString(currentNode, "НомерДок");
            //СуммаОпт
            digitalInvoice.SupplierSumWithoutVat = Utils.GetDecimal(currentNode, "СуммаОпт");
            //СуммаНДС
            digitalInvoice.SupplierVatSum = Utils.GetDecimal(currentNode, "СуммаНДС");
            //Грузополучатель
            digitalInvoice.Consignee = Utils.GetString(currentNode, "Грузополучатель");

            //ДокументМДЛП
            XmlNode currentNode2 = document.SelectSingleNode(xmlDocumentHeader + "/ДокументМДЛП");
            // Each of the three attribute blocks sets its property only when both the element and
            // the attribute exist, so a missing one leaves the property at its default.
            if (currentNode2 != null)
            {
                XmlAttribute xmlAttribute = (XmlAttribute)currentNode2.Attributes["ТипСхемы"];
                if (xmlAttribute != null)
                {
                    digitalInvoice.KizAcceptionType = Utils.GetShort(xmlAttribute.InnerText);
                }
            }
            //Поставщик
            XmlNode currentNode3 = document.SelectSingleNode(xmlDocumentHeader + "/Поставщик");
            if (currentNode3 != null)
            {
                XmlAttribute xmlAttribute = (XmlAttribute)currentNode3.Attributes["МестоДеятельности"];
                if (xmlAttribute != null)
                {
                    digitalInvoice.KizCodeSup = xmlAttribute.InnerText;
                }
            }
            //Получатель
            XmlNode currentNode4 = document.SelectSingleNode(xmlDocumentHeader + "/Получатель");
            if (currentNode4 != null)
            {
                XmlAttribute xmlAttribute = (XmlAttribute)currentNode4.Attributes["МестоДеятельности"];
                if (xmlAttribute != null)
                {
                    digitalInvoice.KizCode = xmlAttribute.InnerText;
                }
            }
            //ТоварныеПозиции
            XmlNodeList nodeList = document.SelectNodes(xmlDocumentItem);
            // Each ТоварнаяПозиция element becomes one item, added in document order.
            foreach (XmlNode node in nodeList)
            {
                // МДЛП is read as a string first so that IsKiz stays null when that read returns
                // null, which keeps "not given" apart from false.
                string mdlp = Utils.GetString(node, "МДЛП");                
                var xMLDigitalInvoiceItem = new XMLDigitalInvoiceItem {
                    //ЦенаИзг
                    ManufacturerPriceWithoutVat = Utils.GetDecimal(node, "ЦенаИзг"),
                    //ЦенаОпт
                    SupplierPriceWithoutVat = Utils.GetDecimal(node, "ЦенаОпт"),
                    //Количество
                    Quantity = Utils.GetDecimal(node, "Количество"),
                    //ЦенаГР
                    RegisterPrice = Utils.GetDecimal(node, "ЦенаГР"),
                    //СтранаИзготовителя
                    Country = Utils.GetString(node, "СтранаИзготовителя"),
                    //Изготовитель
                    Manufacturer = Utils.GetString(node, "Изготовитель"),
                    //Товар
                    Goods = Utils.GetString(node, "Товар"),
                    //ЕАН13
                    BarCode = Utils.GetString(node, "ЕАН13"),
                    //СтавкаНДС
                    SupplierVat = Utils.GetDecimal(node, "СтавкаНДС"),
                    //ГТД
                    Gtd = Utils.GetString(node, "ГТД"),
                    //НаценОпт
                    SupplierAdprice = Utils.GetDecimal(node, "НаценОпт"),
                    //СуммаОпт
                    SupplierSum = Utils.GetDecimal(node, "СуммаОпт"),
                    //СуммаНДС
                    SupplierVatSum = Utils.GetDecimal(node, "СуммаНДС"),
                    //СуммаОптВклНДС
                    SupplierSumVat = Utils.GetDecimal(node, "СуммаОптВклНДС"),
                    IsKiz = mdlp == null ? null : (bool?)Utils.GetBool(node,"МДЛП"),
                };
                // Only СписокКиз children whose ТипКиз attribute equals GTIN are visited; when
                // there are several, each one overwrites GTIN, so the last one wins.
                foreach (XmlNode node2 in node.SelectNodes("СписокКиз[@ТипКиз='GTIN']"))
                {
                    //ЗначениеКиз
                    xMLDigitalInvoiceItem.GTIN = Utils.GetString(node2, "ЗначениеКиз");
                }
                var jnvls = Utils.GetString(node, "ЖНВЛС");
                int temp;
                // Any integer is accepted and mapped through Convert.ToBoolean: "1" or "2" gives
                // true and "0" gives false, while an empty or non-numeric value leaves Important
                // untouched.
                if (!string.IsNullOrWhiteSpace(jnvls) && int.TryParse(jnvls, out temp))
                {
                    xMLDigitalInvoiceItem.Important = Convert.ToBoolean(temp);
                }
                // The price with VAT is derived from the price without VAT and the rate in
                // percent, then rounded to two places with Decimal.Round's default banker's
                // rounding: 12.345 at rate 20 gives 14.814, stored as 14.81.
                xMLDigitalInvoiceItem.SupplierPrice = Decimal.Round(xMLDigitalInvoiceItem.SupplierPriceWithoutVat * (1 + xMLDigitalInvoiceItem.SupplierVat/100), 2);
                var code = Utils.GetString(node, "КодТовара");
                // The goods code falls back to the Код element when КодТовара is null or empty.
                xMLDigitalInvoiceItem.GoodsCode = string.IsNullOrEmpty(code) ? Utils.GetString(node, "Код") : code;
                var producerDate = Utils.GetDate(node, "ДатаОтгрузкиИзготовителем");
                // A DateTime.MinValue result leaves PRODUCER_RELEASE_DATE unassigned instead of
                // storing the minimum date.
                if (producerDate != DateTime.MinValue)
                {
                    xMLDigitalInvoiceItem.PRODUCER_RELEASE_DATE = producerDate;
                }
                XmlNodeList nodeList2 = node.SelectNodes("Серии/Серия");
                if (nodeList2 != null && nodeList2.Count > 0)
                {
                    // Series, best-before date and registration data come from the first Серия
                    // only, while the loop below turns every Серия, the first one included, into a
                    // certificate.
                    XmlNode xmlNode = nodeList2[0];
                    //СерияТовара
                    xMLDigitalInvoiceItem.Series = Utils.GetString(xmlNode, "СерияТовара");
                    //СрокГодностиТовара
                    xMLDigitalInvoiceItem.BestBefore = Utils.GetDate(xmlNode, "СрокГодностиТовара");
                    //РегНомерСертиф
                    xMLDigitalInvoiceItem.RegCertName = Utils.GetString(xmlNode, "РегНомерСертиф");
                    //РегДатаСертиф
                    xMLDigitalInvoiceItem.RegCertDate = Utils.GetDate(xmlNode, "РегДатаСертиф");
                    //РегОрганСертиф
                    xMLDigitalInvoiceItem.RegCertOrgan = Utils.GetString(xmlNode, "РегОрганСертиф");

                    foreach (XmlNode xmlNode2 in nodeList2)
                    {
                        var xMLDigitalInvoiceCertificate = new XMLDigitalInvoiceCertificate {
                            //НомерСертиф
                            CertNumber = Utils.GetString(xmlNode2, "НомерСертиф"),
                            //ОрганСертиф
                            CertIssuedBy = Utils.GetString(xmlNode2, "ОрганСертиф"),
                            //ДатаВыдачиСертиф
                            CertDate = Utils.GetDate(xmlNode2, "ДатаВыдачиСертиф"),
                            //СрокДействияСертиф
                            CertEndDate = Utils.GetDate(xmlNode2, "СрокДействияСертиф")
                        };
                        xMLDigitalInvoiceItem.Certificates.Add(xMLDigitalInvoiceCertificate);
                    }
                }
                // SumByItems adds up each item's SupplierSumVat and is kept apart from the header
                // Sum read from СуммаОптВклНДС: items of 110 and 55.5 add 165.5.
                digitalInvoice.SumByItems += xMLDigitalInvoiceItem.SupplierSumVat;
                digitalInvoice.Items.Add(xMLDigitalInvoiceItem);
            }
            // The stream reader returns one invoice per document, as a one-element list.
            return new List<IDigitalInvoice>() { digitalInvoice };
        }
    }
}
