/*
 * Parses XML invoice files into SelroroInvoice objects. Read(filePath) opens the file, rejects an
 * empty one and parses it; on XmlException it retries through FixAndRead, which escapes stray
 * ampersands and calls the internal Read(Stream, ...) again. The internal Read loads the whole
 * document, builds the goods catalog, then turns each Документ element into an invoice whose lines
 * take their names from that catalog. Per-call state (_document, _catalog, _filePath,
 * _parentContextData) lives in instance fields shared by the helpers, so calls on one instance
 * must not overlap.
 */
namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Selroro
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.XPath;

    using ralraRex.Common.DigitalInvoice;
    using ralraRex.Common.DigitalInvoice.Interfaces;
    using ralraRex.MetaData;

    /// <summary>
    /// Registers this reader under the format key "Selroro"; the second argument is the display
    /// caption shown for the format.
    /// </summary>
    [ralraRex.DigitalInvoice.DigitalInvoiceReaderName("Selroro", "Электронные накладные формата: 'Региональная сеть'")]
    public class SelroroReader : Interfaces.DigitalInvoiceReaderBase
    {
        #region Fields
        /// <summary>
        /// Anchored date prefix: one- or two-digit day and month, an unescaped '.' that matches any
        /// single character as separator, and a two- or four-digit year. For example, "05.03.2021
        /// 10:00" yields "05.03.2021".
        /// </summary>
        private readonly Regex _dateRegExp;

        /// <summary>
        /// Goods keyed by Идентификатор, rebuilt by LoadCatalog on every parse; for duplicate ids
        /// the first entry wins.
        /// </summary>
        private Dictionary<string, CatalogItem> _catalog;

        /// <summary>
        /// The whole parsed file. Header lookups such as //Контрагент run against it, not against a
        /// single invoice element.
        /// </summary>
        private XDocument _document;

        private string _filePath;

        /// <summary>
        /// The reader is created with Namespaces = false, so the XPath queries use plain names and
        /// this manager holds no bindings.
        /// </summary>
        private XmlNamespaceManager _namespaceManager;

        /// <summary>
        /// Supplies the IdSupplier stamped on every item line.
        /// </summary>
        private ParentContextData _parentContextData;
        #endregion

        #region Constructors and Destructors
        public SelroroReader(ImportArgs pSupplier)
            : base(pSupplier)
        {
            this._dateRegExp = new Regex(@"^[0-3]?[0-9].[0-3]?[0-9].(?:[0-9]{2})?[0-9]{2}");
        }
        #endregion

        #region Public Properties
        public override string FileMask
        {
            get
            {
                return "*.xml";
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The fields are set before parsing because the helpers put _filePath into their error
        /// messages. FileMode.Open requires the file to exist. A zero-length file is rejected
        /// before any XML is read.
        /// </summary>
        public override IList<IDigitalInvoice> Read(string filePath, ParentContextData parentContextData)
        {
            this._parentContextData = parentContextData;
            this._filePath = filePath;
            using (Stream stream = new FileStream(this._filePath, FileMode.Open))
            {
                if (stream.Length == 0)
                {
                    throw new InvalidOperationException(string.Format("Файл '{0}' пустой", filePath));
                }

                try
                {
                    return this.Read(stream, this._parentContextData);
                }
                catch (XmlException)
                {
                    // The internal Read overload is passed as the delegate; a second XmlException
                    // comes back as InvalidOperationException.
                    return stream.FixAndRead(this._parentContextData, this._filePath, this.Read);
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// XmlResolver = null keeps external resources from being resolved. The catalog must be
        /// loaded before the invoices, because LoadInvoiceItem looks every line up in it.
        /// </summary>
        internal IList<IDigitalInvoice> Read(Stream source, ParentContextData parentContextData)
        {
            using (XmlTextReader reader = new XmlTextReader(source) { Namespaces = false, XmlResolver = null })
            {
                this._document = XDocument.Load(reader);
                this._namespaceManager = new XmlNamespaceManager(new NameTable());
                this.LoadCatalog();

                List<IDigitalInvoice> result = new List<IDigitalInvoice>();
                // Документ elements are collected at any depth, and each one yields one invoice.
                foreach (XElement xInvoice in this._document.XPathSelectElements("//Документ", this._namespaceManager))
                {
                    SelroroInvoice invoice = this.LoadInvoice(xInvoice);
                    if (invoice != null)
                    {
                        result.Add(invoice);
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Supplier, contract, supply contract and recipient are searched across the whole document
        /// with //, taking the first match, so every invoice in one file gets the same parties. A
        /// missing element leaves its fields null.
        /// </summary>
        private SelroroInvoice LoadInvoice(XElement root)
        {
            if (root == null)
            {
                throw new ArgumentNullException("root");
            }

            const string xpathSupplier = "//Контрагент";
            const string SupplierCode = "КодПоставщика";
            const string SupplierName = "Наименование";

            XElement xSupplier = this._document.XPathSelectElement(xpathSupplier, this._namespaceManager);
            var supplierCode = xSupplier != null ? xSupplier.GetAttributeValue(SupplierCode, false) : null;
            var supplierName = xSupplier != null ? xSupplier.GetAttributeValue(SupplierName, false) : null;

            const string xpathContract = "//ДоговорКонтрагента";
            const string ContractName = "Наименование";
            const string ContractCode = "КодДоговора";

            XElement xContract = this._document.XPathSelectElement(xpathContract, this._namespaceManager);
            var contractName = xContract != null ? xContract.GetAttributeValue(ContractName, false) : null;
            var contractCode = xContract != null ? xContract.GetAttributeValue(ContractCode, false) : null;

            const string xpathGK = "//КонтрактНаПоставку";
            const string GK = "Номер";

            XElement xGK = this._document.XPathSelectElement(xpathGK, this._namespaceManager);
            var gk = xGK != null ? xGK.GetAttributeValue(GK, false) : null;

            const string xpathCustomer = "//Заказчик";
            string customerName = "НаименованиеЗаказчика";

            const string xpathConsignee = "//Грузополучатель";
            const string ConsigneeName = "Наименование";

            // Заказчик is preferred. If it is absent, Грузополучатель is used, and the attribute
            // read switches from НаименованиеЗаказчика to Наименование.
            XElement xRecipient = this._document.XPathSelectElement(xpathCustomer, this._namespaceManager);
            if (xRecipient == null)
            {
                xRecipient = this._document.XPathSelectElement(xpathConsignee, this._namespaceManager);
                customerName = ConsigneeName;
            }

            var recipientName = xRecipient != null ? xRecipient.GetAttributeValue(customerName, false) : null;

            // Дата is read with required set to true; an empty value returns null, and .Value then
            // throws InvalidOperationException.
            var invoice = new SelroroInvoice
                              {
                                  DocumentNumber = root.GetAttributeValue("Номер"),
                                  Date = this.GetAttributeAsDatetime(root, "Дата", true).Value,
                                  SupplierCode = supplierCode,
                                  Supplier = supplierName,
                                  ContractCode = contractCode,
                                  ContractName = contractName,
                                  RecipientCode = null,
                                  Recipient = recipientName,
                                  GK = gk,
                              };
            // The consignee is always the same name as the recipient.
            invoice.Consignee = invoice.Recipient;

            var items = new List<SelroroInvoiceItem>();
            invoice.IncomingBillNumber = root.GetAttributeValue("НомерСчФ", false);
            // A missing ДатаСчФ becomes DateTime.MinValue instead of null.
            invoice.IncomingBillDate = this.GetAttributeAsDatetime(root, "ДатаСчФ", false) ?? DateTime.MinValue;

            // The relative path matches only direct ТоварнаяПозиция children. Each line also gets
            // the supply-contract number and the supplier id from the context.
            foreach (XElement xGoods in root.XPathSelectElements("ТоварнаяПозиция", this._namespaceManager))
            {
                SelroroInvoiceItem item = this.LoadInvoiceItem(xGoods);
                item.GoscontractCode = gk;
                item.IdSupplier = this._parentContextData.IdSupplier;
                items.Add(item);
            }

            invoice.Items = new List<IDigitalInvoiceItem>(items);
            invoice.Sum = items.Sum(i => i.Sum);
            invoice.SumByItems = items.Sum(i => i.Quantity * i.SupplierPriceWithoutVat);

            return invoice;
        }

        /// <summary>
        /// Товар is the catalog key, and an unknown key throws with the file path. GoodsCode
        /// prefers КодЕС and falls back to the catalog Id. Цена, Количество and Сумма use .Value,
        /// so an absent value throws. Optional dates and VAT go through the GetSafe* wrappers, so
        /// any exception there yields MinValue or 0. Text properties and decimal prices are not
        /// wrapped, so a duplicated property still throws.
        /// </summary>
        private SelroroInvoiceItem LoadInvoiceItem(XElement xGoods)
        {
            string goodsId = xGoods.GetAttributeValue("Товар");

            CatalogItem catalogItem;

            if (!this._catalog.TryGetValue(goodsId, out catalogItem))
            {
                throw new InvalidOperationException(
                    string.Format("Товар '{0}' не содержится в каталоге, файл {1}", goodsId, this._filePath));
            }

            var invoiceItem = new SelroroInvoiceItem
            {
                GoodsCode = xGoods.GetAttributeValue("КодЕС", false) ?? catalogItem.Id,
                Goods = catalogItem.Name,
                SupplierPriceWithoutVat = xGoods.GetAttributeAsDecimal("Цена").Value,
                Quantity = xGoods.GetAttributeAsDecimal("Количество").Value,
                Sum = xGoods.GetAttributeAsDecimal("Сумма").Value,
                Gtd = xGoods.GetAttributeValue("ГТД", false),
                Country = xGoods.GetAttributeValue("СтранаПроисхождения", false),
                IsKIZ = GetIsKIZValue(xGoods.GetAttributeValue("ПартияМаркирована", false)),
                IsKiz = GetIsKIZValue(xGoods.GetAttributeValue("ПартияМаркирована", false)),
                Series = GetExtPropertyValue(xGoods, "Номер серии", false) ?? "N/A",
                BestBefore = GetSafeDatetime(() => GetExtPropertyValueAsDatetime(xGoods, "Срок годности", false)),
                CertificateNumber = GetExtPropertyValue(xGoods, "Номер сертификата", false),
                CertificateDate = GetSafeDatetime(() => GetExtPropertyValueAsDatetime(xGoods, "Дата сертификата", false)),
                CertificateIssuedBy = GetExtPropertyValue(xGoods, "Организация сертификата", false),
                Manufacturer = GetExtPropertyValue(xGoods, "Наименование изготовителя", false),
                ManufacturerPriceWithoutVat = GetExtPropertyValueAsDecimal(xGoods, "Цена изготовителя", false) ?? 0,
                RetailPriceVat = GetExtPropertyValueAsDecimal(xGoods, "Цена розничная", false) ?? 0,
                RegisterPrice = GetExtPropertyValueAsDecimal(xGoods, "Реестровая цена", false),
                VatPercent = GetSafeDecimal(() => xGoods.GetChild("СуммаНалога", false).GetAttributeAsDecimal("Ставка", false)),
                VatAmount = GetSafeDecimal(() => xGoods.GetChild("СуммаНалога", false).GetAttributeAsDecimal("Сумма", false)),
                BarCodes = new List<string>()
            };

            // The producer release date is assigned only when it was found and parsed; otherwise
            // the property keeps its initial value.
            DateTime producerReleaseDate = GetSafeDatetime(()=>GetExtPropertyValueAsDatetime(xGoods,"ДатаРеализацииПроизводителем",false));

            if (producerReleaseDate != DateTime.MinValue)
            {
                invoiceItem.PRODUCER_RELEASE_DATE = producerReleaseDate;              
            }

            // Barcodes are queried directly rather than through FindExtProperty, which would throw
            // on repeats. Each non-blank Штрих-код value is trimmed and kept, and the first one
            // becomes Barcode.
            foreach (XElement xBarCode in xGoods.XPathSelectElements(string.Format("ДополнительныйРеквизит[@Наименование=\"{0}\"]", "Штрих-код"), this._namespaceManager))
            {
                string barcode = xBarCode.GetAttributeValue("Значение", false);

                if (!string.IsNullOrWhiteSpace(barcode))
                {
                    invoiceItem.BarCodes.Add(barcode.Trim());
                }
            }

            invoiceItem.Barcode = invoiceItem.BarCodes.Count > 0 ? invoiceItem.BarCodes[0] : null;
            {
                // The list is assigned before it is filled; the adds still show up because the
                // item holds the same list object.
                var ceh = new List<KeyValuePair<int, Tuple<decimal, decimal, decimal>>>();
                invoiceItem.SupplierMargins = ceh;

                // Each ЦеныПосредников maps its Номер, which is required through .Value, to a
                // (Цена, ПроцентНаценки, НаценкаВРуб) tuple. Missing numbers in the tuple default
                // to 0.
                foreach (XElement xPriceNetto in xGoods.XPathSelectElements("ЦеныПосредников", this._namespaceManager))
                {
                    var numProxy = xPriceNetto.GetAttributeAsInt("Номер").Value;
                    var price = xPriceNetto.GetAttributeAsDecimal("Цена", false) ?? 0.0m;
                    var markup = xPriceNetto.GetAttributeAsDecimal("ПроцентНаценки", false) ?? 0.0m;
                    var markupInRub = xPriceNetto.GetAttributeAsDecimal("НаценкаВРуб", false) ?? 0.0m;

                    var priceMargin = Tuple.Create(price, markup, markupInRub);
                    ceh.Add(new KeyValuePair<int, Tuple<decimal, decimal, decimal>>(numProxy, priceMargin));
                }

                // SGTIN children are read only for lines whose batch is marked.
                if (invoiceItem.IsKIZ)
                {
                    foreach (XElement xKIZ in xGoods.XPathSelectElements("SGTIN", this._namespaceManager))
                    {
                        var item = new ralraRex.Kiz.Extensions.Markings.SGTIN();
                        item.ID_SGTIN_GLOBAL = Guid.NewGuid();
                        // Quotes are stripped before parsing. A missing attribute makes .Value
                        // throw NullReferenceException, and a non-numeric Номер makes int.Parse
                        // throw FormatException.
                        var number = xKIZ.Attribute("Номер").Value.Replace("\"", "");
                        if (!string.IsNullOrWhiteSpace(number))
                        {
                            item.NUMBER = int.Parse(number);
                        }
                        var sgtin = xKIZ.Attribute("SGTIN").Value.Replace("\"", "");
                        if (!string.IsNullOrWhiteSpace(sgtin))
                        {
                            item.SGTIN_IDENTIFIER = sgtin;
                        }

                        invoiceItem.SGTINList.Add(item);

                    }
                }

                return invoiceItem;
            }
        }

        /// <summary>
        /// The value is compared upper-cased against ИСТИНА and ДА, so "да" gives true; null or
        /// empty gives false.
        /// </summary>
        bool GetIsKIZValue(string attributeValue)
        {
            var kiz = false;
            if (!string.IsNullOrEmpty(attributeValue))
            {
                kiz = new[] { "ИСТИНА", "ДА" }.Any(x => x == attributeValue.ToUpper());
            }
            return kiz;
        }

        /// <summary>
        /// Swallows any exception, and maps both an exception and a null result to defaultValue.
        /// </summary>
        decimal GetSafeDecimal(Func<decimal?> getDecimal, decimal defaultValue = 0.0m)
        {
            decimal? result = null;
            try
            {
                result = getDecimal();
            }
            catch { }

            return result ?? defaultValue;
        }

        /// <summary>
        /// new DateTime() equals DateTime.MinValue, which is the sentinel checked for the producer
        /// release date.
        /// </summary>
        DateTime GetSafeDatetime(Func<DateTime?> getDate, DateTime defaultValue = new DateTime())
        {
            DateTime? result = null;
            try
            {
                result = getDate();
            }
            catch { }

            return result ?? defaultValue;
        }

        /// <summary>
        /// An empty attribute gives null. When the anchored regex matches, the format is built from
        /// the first of '.', '-' or '/' found in the match and from the match length: "05.03.21"
        /// has length 8, which gives "dd.MM.yy". With no match, the whole value is parsed as
        /// dd.MM.yyyy. Parsing uses the current culture, and a failure throws with the value, the
        /// attribute name, the node path, the format and the file.
        /// </summary>
        private DateTime? GetAttributeAsDatetime(XElement root, string name, bool required)
        {
            var dtValue = root.GetAttributeValue(name, required);
            if (string.IsNullOrEmpty(dtValue))
            {
                return null;
            }

            string format;
            MatchCollection mc = _dateRegExp.Matches(dtValue);
            if (mc.Count == 1)
            {
                dtValue = mc[0].Value;
                var sep = string.Empty;
                if (dtValue.Contains("."))
                    sep = ".";
                else if (dtValue.Contains("-"))
                    sep = "-";
                else if (dtValue.Contains("/"))
                    sep = "/";

                // A ten-character match such as "05.03.2021" selects a four-digit year; anything
                // shorter selects two digits.
                var year = dtValue.Length < 10 ? "yy" : "yyyy";

                format = string.Format("dd{0}MM{0}{1}", sep, year);
            }
            else
            {
                format = "dd.MM.yyyy";
            }

            DateTime dt;

            if (!DateTime.TryParseExact(dtValue, format, CultureInfo.CurrentCulture, DateTimeStyles.None, out dt))
            {
                throw new InvalidOperationException(
                    string.Format(
                        "Не удалось преобразовать значение '{0}' атрибута '{1}' узла {2} в тип datetime с форматом '{3}', файл {4}",
                        dtValue, name, root.GetPathInDocument(), format, this._filePath));
            }

            return dt;
        }

        /// <summary>
        /// Searches only the direct ДополнительныйРеквизит children whose Наименование equals
        /// value. With no match it throws if required and otherwise returns null. More than one
        /// match always throws, even when the property is optional.
        /// </summary>
        private XElement FindExtProperty(XElement xGoods, string value, bool required)
        {
            string xpath = string.Format("ДополнительныйРеквизит[@Наименование=\"{0}\"]", value);

            List<XElement> xProperties = xGoods.XPathSelectElements(xpath, this._namespaceManager).ToList();

            if (xProperties.Count == 0)
            {
                if (required)
                {
                    throw new InvalidOperationException(
                        string.Format(
                            "Не найден дополнительный реквизит '{0}' в узле {1}, файл {2}",
                            value,
                            xGoods.GetPathInDocument(),
                            this._filePath));
                }
            }

            if (xProperties.Count > 1)
            {
                throw new InvalidOperationException(
                    string.Format(
                        "Узел {0} сожержит более одного дополнительного реквизита с именем '{1}', файл {2}",
                        xGoods.GetPathInDocument(),
                        value,
                        this._filePath));
            }

            if (xProperties.Count == 1)
            {
                return xProperties[0];
            }

            return null;
        }

        /// <summary>
        /// Returns the Значение attribute; required defaults to true.
        /// </summary>
        private string GetExtPropertyValue(XElement xGoods, string value, bool required = true)
        {
            XElement xprop = this.FindExtProperty(xGoods, value, required);

            if (xprop == null)
            {
                return null;
            }

            return xprop.GetAttributeValue("Значение", required);
        }

        private decimal? GetExtPropertyValueAsDecimal(XElement xGoods, string value, bool required = true)
        {
            XElement xprop = this.FindExtProperty(xGoods, value, required);

            if (xprop == null)
            {
                return null;
            }

            return xprop.GetAttributeAsDecimal("Значение", required);
        }

        private DateTime? GetExtPropertyValueAsDatetime(XElement xGoods, string value, bool required = true)
        {
            XElement xprop = this.FindExtProperty(xGoods, value, required);

            if (xprop == null)
            {
                return null;
            }

            // Parses the property element's Значение, so any error message shows that element's
            // path.
            return this.GetAttributeAsDatetime(xprop, "Значение", required);
        }

        /// <summary>
        /// Collects every Товар under every Каталог in the document. A repeated Идентификатор is
        /// skipped, so the first entry wins.
        /// </summary>
        private void LoadCatalog()
        {
            this._catalog = new Dictionary<string, CatalogItem>();

            foreach (XElement xCatalog in this._document.XPathSelectElements("//Каталог", this._namespaceManager))
            {
                foreach (XElement xGoods in xCatalog.XPathSelectElements("Товар", this._namespaceManager))
                {
                    CatalogItem item = new CatalogItem
                    {
                        Id = xGoods.GetAttributeValue("Идентификатор"),
                        IdInCatalog = xGoods.GetAttributeValue("ИдентификаторВКаталоге"),
                        Name = xGoods.GetAttributeValue("Наименование")
                    };

                    if (!this._catalog.ContainsKey(item.Id))
                    {
                        this._catalog.Add(item.Id, item);
                    }
                }
            }
        }
        #endregion
    }
}
