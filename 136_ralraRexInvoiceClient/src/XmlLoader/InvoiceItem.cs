/*
 * Builds one invoice line from a dictionary that maps field names to raw text, fills in missing
 * supplier prices, sums and VAT rate, and writes the result as child XML nodes. Fill is the entry
 * point. It copies each key that is present through the Utils converters or the local helpers, and
 * splits the certificate and serial-code lists. It then reconciles the price fields using QUANTITY
 * and SstLoader.CheckPrice. Serialize writes the current state, including one CERTIFICATE node for
 * each CertificateItem that LoadCectificates has parsed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using ralraRex.MetaData.Core;
using System.Globalization;
using System.Text.RegularExpressions;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.Invoice.Client.XmlLoader
{
    public class InvoiceItem
    {
        /// <summary>
        /// The price, sum and VAT-sum values are plain fields rather than auto-properties because
        /// Fill passes them by ref to SstLoader.CheckPrice, and a property cannot be passed that
        /// way. Outside code reads them only through the getters.
        /// </summary>
        private decimal producer_price;
        private decimal producer_price0;
        private decimal supplier_price;
        private decimal supplier_price0;
        private decimal supplier_sum;
        private decimal supplier_sum0;
        private decimal supplier_svat;
        /// <summary>
        /// MinValue serves as "no date". Both fields change only in Fill, through GetDate, which
        /// also returns MinValue for text it cannot parse.
        /// </summary>
        private DateTime best_before = DateTime.MinValue;
        private DateTime date_production = DateTime.MinValue;
        /// <summary>
        /// The list is created once and LoadCectificates only appends to it, so calling Fill again
        /// on the same item adds certificates after the earlier ones.
        /// </summary>
        private readonly List<CertificateItem> certificates = new List<CertificateItem>();

        public InvoiceItem()
        {
            this.QUANTITY = 0;
            this.COUNTRY = null;
            this.PRODUCER = null;
            this.REGISTER_PRICE = null;
            this.IMPORTANT = null;
            this.GOODS_NAME = null;
            this.GOODS_CODE = null;
            this.SUPPLIER_ADPRICE = 0;
            this.SUPPLIER_VAT = 0;
            this.CD_NUMBER = null;
            this.BARCODE = null;
            this.SERIES_NUMBER = null;
            // SGTINs starts as an empty list, so readers need no null check. Fill replaces it only
            // when it finds at least one serial code.
            this.SGTINs = new List<ISGTIN>();
        }

        public string SERIES_NUMBER { get; private set; }
        public DateTime DATE_PRODUCTION
        {
            get
            {
                return this.date_production;
            }
        }

        public DateTime BEST_BEFORE
        {
            get
            {
                return this.best_before;
            }
        }

        public string BARCODE
        {
            get;
            private set;
        }

        public string CD_NUMBER
        {
            get;
            private set;
        }

        public List<CertificateItem> CERTIFICATES
        {
            get { return this.certificates; }
        }

        public decimal SUPPLIER_SUM0
        {
            get { return supplier_sum0; }
        }

        public decimal SUPPLIER_SVAT
        {
            get { return supplier_svat; }
        }

        public decimal SUPPLIER_SUM
        {
            get { return supplier_sum; }
        }

        public decimal SUPPLIER_VAT
        {
            get;
            private set;
        }

        public decimal PRODUCER_PRICE0
        {
            get { return this.producer_price0; }
        }

        public decimal PRODUCER_PRICE
        {
            get { return this.producer_price; }
        }

        public decimal SUPPLIER_PRICE0
        {
            get { return this.supplier_price0; }
        }

        public decimal SUPPLIER_PRICE
        {
            get { return this.supplier_price; }
        }

        public decimal SUPPLIER_ADPRICE
        {
            get;
            private set;
        }

        public string GOODS_CODE
        {
            get;
            private set;
        }

        public string GOODS_NAME
        {
            get;
            private set;
        }

        public bool? IMPORTANT
        {
            get;
            private set;
        }

        public decimal? REGISTER_PRICE
        {
            get;
            private set;
        }

        public string PRODUCER
        {
            get;
            private set;
        }

        public string COUNTRY
        {
            get;
            private set;
        }

        public decimal QUANTITY
        {
            get;
            private set;
        }

        public string REG_CERT_NAME { get; private set; }
        public DateTime REG_CERT_DATE { get; private set; }
        public string REG_CERT_ORGAN { get; private set; }
        public decimal RETAIL_PRICE_VAT { get; private set; }
        public string GK { get; private set; }
        public bool? IS_KIZ { get; private set; }
        public string GTIN { get; private set; }
        public List<ISGTIN> SGTINs { get; private set; }
        /// <summary>
        /// These two dates are nullable and have public setters. Null means no date and keeps the
        /// node out of Serialize. Fill sets them only when the parsed date is not MinValue.
        /// </summary>
        public DateTime? PRODUCER_RELEASE_DATE { get; set; }
        public DateTime? DATE_ENTER_CIRCULATION { get; set; }

        /// <summary>
        /// Appends one child node per field under root in a fixed order. IMPORTANT, REGISTER_PRICE,
        /// IS_KIZ, GTIN and the two nullable dates are written only when present. The other fields
        /// are always written, including BEST_BEFORE and REG_CERT_DATE when they hold MinValue.
        /// DATE_PRODUCTION and SGTINs are not written.
        /// </summary>
        public void Serialize(XmlNode root)
        {
            Utils.AddNode(root, "GOODS_CODE", this.GOODS_CODE);
            Utils.AddNode(root, "GOODS_NAME", this.GOODS_NAME);
            if (this.IMPORTANT != null)
                Utils.AddNode(root, "IMPORTANT", IMPORTANT.Value);
            if (this.REGISTER_PRICE != null)
                Utils.AddNode(root, "REGISTER_PRICE", this.REGISTER_PRICE.Value);
            Utils.AddNode(root, "PRODUCER", this.PRODUCER);
            Utils.AddNode(root, "COUNTRY", this.COUNTRY);
            Utils.AddNode(root, "BARCODE", this.BARCODE);
            Utils.AddNode(root, "CD_NUMBER", this.CD_NUMBER);
            Utils.AddNode(root, "BEST_BEFORE", this.BEST_BEFORE);
            Utils.AddNode(root, "SERIES_NUMBER", this.SERIES_NUMBER);
            // The CERTIFICATES container is added even when the list is empty, so the output has
            // an empty element rather than no element.
            XmlNode xnRoot = Utils.AddNode(root, "CERTIFICATES", (string)null);

            foreach (CertificateItem item in this.certificates)
            {
                XmlNode xn = Utils.AddNode(xnRoot, "CERTIFICATE", (string)null);
                item.Serialize(xn);
            }

            Utils.AddNode(root, "QUANTITY", this.QUANTITY);
            Utils.AddNode(root, "PRODUCER_PRICE0", this.PRODUCER_PRICE0);
            Utils.AddNode(root, "PRODUCER_PRICE", this.PRODUCER_PRICE);
            Utils.AddNode(root, "SUPPLIER_VAT", this.SUPPLIER_VAT);
            Utils.AddNode(root, "SUPPLIER_PRICE0", this.SUPPLIER_PRICE0);
            Utils.AddNode(root, "SUPPLIER_PRICE", this.SUPPLIER_PRICE);
            Utils.AddNode(root, "SUPPLIER_ADPRICE", this.SUPPLIER_ADPRICE);
            Utils.AddNode(root, "SUPPLIER_SUM0", this.SUPPLIER_SUM0);
            Utils.AddNode(root, "SUPPLIER_SVAT", this.SUPPLIER_SVAT);
            Utils.AddNode(root, "SUPPLIER_SUM", this.SUPPLIER_SUM);
            Utils.AddNode(root, "REG_CERT_NAME", this.REG_CERT_NAME);
            Utils.AddNode(root, "REG_CERT_DATE", this.REG_CERT_DATE);
            Utils.AddNode(root, "REG_CERT_ORGAN", this.REG_CERT_ORGAN);
            Utils.AddNode(root, "RETAIL_PRICE_VAT", this.RETAIL_PRICE_VAT);
            Utils.AddNode(root, "GK", this.GK);
            if (this.IS_KIZ != null)
                Utils.AddNode(root, "IS_KIZ", this.IS_KIZ.Value);
            if (this.GTIN != null)
                Utils.AddNode(root, "GTIN", this.GTIN);
            if (this.PRODUCER_RELEASE_DATE != null)
                Utils.AddNode(root, "PRODUCER_RELEASE_DATE", this.PRODUCER_RELEASE_DATE.Value);
            if (this.DATE_ENTER_CIRCULATION != null)
                Utils.AddNode(root, "DATE_ENTER_CIRCULATION", this.DATE_ENTER_CIRCULATION.Value);
        }

        /// <summary>
        /// Parses certificate text into CertificateItem entries and appends them to the list.
        /// Records are separated by the '\x7F' character and fields within a record by '^'. The
        /// field count selects the layout, and a record with any other count is skipped without
        /// error. Null or empty input adds nothing.
        /// </summary>
        public void LoadCectificates(string val)
        {
            if (string.IsNullOrEmpty(val))
                return;

            string[] certs = val.Split('\x7F');

            foreach (string c in certs)
            {
                string[] items = c.Split('^');
                // Eight fields: the number is in the third, the two dates are in the fourth and
                // fifth, and the body is in the eighth. The first, second, sixth and seventh
                // fields are ignored.
                if (items.Length == 8)
                {
                    CertificateItem item = new CertificateItem();
                    item.CERT_NUMBER = items[2];
                    item.CERT_DATE = Utils.GetDate(items[3]);
                    item.CERT_END_DATE = Utils.GetDate(items[4]);
                    item.CERT_ORGAN = items[7];

                    this.certificates.Add(item);
                }
                else if (items.Length == 3)
                {
                    CertificateItem item = new CertificateItem();
                    item.CERT_NUMBER = items[1];
                    string dt = items[2].TrimStart();
                    // In the three-field layout the third field holds the date and the body
                    // separated by the first space; leading spaces are skipped. If there is no
                    // space past position 0, only the number is kept.
                    int index = dt.IndexOf(' ');
                    if(index > 0)
                    {
                        item.CERT_DATE = Utils.GetDate(dt.Substring(0, index));
                        item.CERT_ORGAN = dt.Substring(index + 1);
                    }
                    this.certificates.Add(item);
                }
                else if (items.Length == 4)
                {
                    // Four fields: the first is ignored, then come the number, the date and the
                    // body. For example, 'x^N1^D^Lab' gives number N1, date Utils.GetDate(D) and
                    // body Lab.
                    CertificateItem item = new CertificateItem();
                    item.CERT_NUMBER = items[1];
                    item.CERT_DATE = Utils.GetDate(items[2]);
                    item.CERT_ORGAN = items[3];

                    this.certificates.Add(item);
                }
                else if (items.Length == 1)
                {
                    // A single field is taken whole as the number. An empty record, such as the
                    // one after a trailing '\x7F', also splits into one empty field and adds a
                    // certificate with an empty number.
                    CertificateItem item = new CertificateItem();
                    item.CERT_NUMBER = items[0];
                    this.certificates.Add(item);
                }
            }
        }

        /// <summary>
        /// Copies each recognised key from mapDict into the item. An absent key leaves the current
        /// value, so the constructor defaults stay in place. Text fields are stored as given, while
        /// numbers and dates go through converters. The supplier price, sum and VAT reconciliation
        /// runs only after every key is read, because it depends on QUANTITY, SUPPLIER_VAT and the
        /// sums read here.
        /// </summary>
        public void Fill(Dictionary<string, string> mapDict)
        {
            string valField;
            // isADPrice stays true only when a SUPPLIER_VAT key exists; when it is false, the rate
            // is later derived from a sum or price ratio. isSuppliePrice becomes true only when
            // SUPPLIER_PRICE exists; while it is false, unit prices are derived from the sums.
            bool isADPrice = true;
            bool isSuppliePrice = false;

            if (mapDict.TryGetValue("CERTIFICATE", out valField))
            {
                this.LoadCectificates(valField);
            }

            if (mapDict.TryGetValue("GOODS_CODE", out valField))
            {
                this.GOODS_CODE = valField;
            }
            if (mapDict.TryGetValue("GOODS_NAME", out valField))
            {
                this.GOODS_NAME = valField;
            }
            // An empty IMPORTANT value leaves the property null, so Serialize omits it.
            // REGISTER_PRICE below is assigned whenever its key exists, whatever the value.
            if (mapDict.TryGetValue("IMPORTANT", out valField) && !string.IsNullOrEmpty(valField))
            {
                this.IMPORTANT = Utils.GetBoolExact(valField);
            }
            if (mapDict.TryGetValue("REGISTER_PRICE", out valField))
            {
                this.REGISTER_PRICE = Utils.GetDecimal(valField);
            }
            if (mapDict.TryGetValue("PRODUCER", out valField))
            {
                this.PRODUCER = valField;
            }
            if (mapDict.TryGetValue("COUNTRY", out valField))
            {
                this.COUNTRY = valField;
            }

            if (mapDict.TryGetValue("BARCODE", out valField))
            {
                this.BARCODE = valField;
            }
            if (mapDict.TryGetValue("CD_NUMBER", out valField))
            {
                this.CD_NUMBER = valField;
            }
            if (mapDict.TryGetValue("SERIES_NUMBER", out valField))
            {
                this.SERIES_NUMBER = valField;
            }
            // The production and expiry dates use the local GetDate patterns. REG_CERT_DATE and
            // the release dates below use Utils.GetDate instead.
            if (mapDict.TryGetValue("DATE_PRODUCTION", out valField))
            {
                this.date_production = GetDate(valField);
            }
            if (mapDict.TryGetValue("BEST_BEFORE", out valField))
            {
                this.best_before = GetDate(valField);
            }

            if (mapDict.TryGetValue("QUANTITY", out valField))
            {
                this.QUANTITY = Utils.GetDecimal(valField);
            }
            // The rate is a percentage: '10%' and '10 %' both reach Utils.GetDecimal as '10'
            // through GetPercent.
            if (mapDict.TryGetValue("SUPPLIER_VAT", out valField))
            {
                this.SUPPLIER_VAT = GetPercent(valField);
            }
            else
                isADPrice = false;

            if (mapDict.TryGetValue("PRODUCER_PRICE0", out valField))
            {
                this.producer_price0 = Utils.GetDecimal(valField);
            }
            if (mapDict.TryGetValue("PRODUCER_PRICE", out valField))
            {
                this.producer_price = Utils.GetDecimal(valField);
            }

            if (mapDict.TryGetValue("SUPPLIER_PRICE0", out valField))
            {
                this.supplier_price0 = Utils.GetDecimal(valField);
            }
            else
                isSuppliePrice = false;
            if (mapDict.TryGetValue("SUPPLIER_PRICE", out valField))
            {
                this.supplier_price = Utils.GetDecimal(valField);
                isSuppliePrice = true;
            }

            if (mapDict.TryGetValue("SUPPLIER_ADPRICE", out valField))
            {
                this.SUPPLIER_ADPRICE = Utils.GetDecimal(valField);
            }

            if (mapDict.TryGetValue("SUPPLIER_SUM0", out valField))
            {
                this.supplier_sum0 = Utils.GetDecimal(valField);
            }
            if (mapDict.TryGetValue("SUPPLIER_SVAT", out valField))
            {
                this.supplier_svat = Utils.GetDecimal(valField);
            }
            if (mapDict.TryGetValue("SUPPLIER_SUM", out valField))
            {
                this.supplier_sum = Utils.GetDecimal(valField);
            }

            if (mapDict.TryGetValue("REG_CERT_NAME", out valField))
            {
                this.REG_CERT_NAME = Utils.GetString(valField);
            }
            if (mapDict.TryGetValue("REG_CERT_ORGAN", out valField))
            {
                this.REG_CERT_ORGAN = Utils.GetString(valField);
            }
            if (mapDict.TryGetValue("REG_CERT_DATE", out valField))
            {
                this.REG_CERT_DATE = Utils.GetDate(valField);
            }
            if (mapDict.TryGetValue("RETAIL_PRICE_VAT", out valField))
            {
                this.RETAIL_PRICE_VAT = Utils.GetDecimal(valField);
            }

            if (mapDict.TryGetValue("GK", out valField))
            {
                this.GK = Utils.GetString(valField);
            }
            if (mapDict.TryGetValue("IS_KIZ", out valField))
            {
                this.IS_KIZ = string.IsNullOrEmpty(valField) ? (bool?)null : Utils.GetBool(valField);
            }
            if (mapDict.TryGetValue("GTIN", out valField))
            {
                this.GTIN = valField;
            }
            // Serial codes and their check values arrive as '^'-separated lists paired by
            // position. With SGTIN 'a^b^c' and SGTIN_CRC 'x^y', c gets an empty check value. Empty
            // entries are removed from both lists before pairing, so positions count only
            // non-empty entries.
            string[] sgtinCrcList = new string[0];
            if (mapDict.TryGetValue("SGTIN_CRC", out valField))
            {
                sgtinCrcList = valField.Split(new char[] { '^' }, StringSplitOptions.RemoveEmptyEntries);
            }
            if (mapDict.TryGetValue("SGTIN", out valField) && !string.IsNullOrEmpty(valField))
            {
                string[] sgtinList = valField.Split(new char[] { '^' }, StringSplitOptions.RemoveEmptyEntries);
                if (sgtinList.Length > 0)
                {
                    this.SGTINs = new List<ISGTIN>();
                    for (int i = 0; i < sgtinList.Length; i++)
                    {
                        string sgtin = sgtinList[i];
                        string crc = (sgtinCrcList.Length > 0 && i < sgtinCrcList.Length) ? sgtinCrcList[i] : string.Empty;
                        this.SGTINs.Add(new SGTIN { SGTIN_IDENTIFIER = sgtin, SGTIN_CRC_IDENTIFIER = crc });
                    }
                }
            }
            // An unparsable release date gives MinValue and is skipped, so the property stays null
            // and Serialize leaves it out.
            if (mapDict.TryGetValue("PRODUCER_RELEASE_DATE", out valField))
            {
                DateTime dt = Utils.GetDate(valField);
                if (dt != DateTime.MinValue)
                    this.PRODUCER_RELEASE_DATE = dt;
            }
            if (mapDict.TryGetValue("DATE_ENTER_CIRCULATION", out valField))
            {
                DateTime dt = Utils.GetDate(valField);
                if (dt != DateTime.MinValue)
                    this.DATE_ENTER_CIRCULATION = dt;
            }

            // When no SUPPLIER_PRICE was supplied, unit prices are derived from the sums, but only
            // when a sum and QUANTITY are both positive. Example: QUANTITY 10, SUPPLIER_SUM 1100,
            // SUPPLIER_VAT 10, and no SUPPLIER_SUM0 or SUPPLIER_PRICE0. Then supplier_price = 110,
            // supplier_price0 = 110 / 1.1 = 100 and supplier_sum0 = 100 * 10 = 1000.
            if (!isSuppliePrice)
            {
                if (this.supplier_sum > 0 || this.supplier_sum0 > 0)
                {
                    if (this.QUANTITY > 0)
                    {
                        if (this.supplier_sum > 0)
                            this.supplier_price = this.supplier_sum / this.QUANTITY;
                        if (this.supplier_sum0 > 0)
                            this.supplier_price0 = this.supplier_sum0 / this.QUANTITY;

                        // Each price is filled from the other only when the rate is positive. The
                        // rate is a percentage, so 10 becomes the factor 1 + 10 / 100 = 1.1.
                        if (this.supplier_price == 0 && this.supplier_price0 > 0 && this.SUPPLIER_VAT > 0)
                            this.supplier_price = this.supplier_price0 * (1 + this.SUPPLIER_VAT / 100);
                        if (this.supplier_price0 == 0 && this.supplier_price > 0 && this.SUPPLIER_VAT > 0)
                            this.supplier_price0 = this.supplier_price / (1 + this.SUPPLIER_VAT / 100);

                        if (this.supplier_sum == 0)
                            this.supplier_sum = this.supplier_price * this.QUANTITY;
                        if (this.supplier_sum0 == 0)
                            this.supplier_sum0 = this.supplier_price0 * this.QUANTITY;
                    }
                }
            }

            // extSSVAT is passed by ref to the second CheckPrice call. When SUPPLIER_SVAT was not
            // given, the value left in extSSVAT times QUANTITY becomes supplier_svat. extNDS fills
            // the same slot in the producer-price call.
            decimal extNDS = 0;
            decimal extSSVAT = 0;
            // When no rate was supplied, it is derived from a ratio: first from the sums, then
            // from the prices, so the price ratio wins when both are available. For example, price
            // 110 over price0 100 gives (1.1 - 1) * 100 = 10. If both divisors are zero, the rate
            // keeps its current value, which is 0 on a fresh item.
            if (this.supplier_sum0 != 0 && !isADPrice)
                this.SUPPLIER_VAT = (this.supplier_sum / this.supplier_sum0 - 1) * 100;

            if (this.supplier_price0 != 0 && !isADPrice)
                this.SUPPLIER_VAT = (this.supplier_price / this.supplier_price0 - 1) * 100;

            // A supplied rate is rounded too, to zero decimal places by Utils.Round, so the
            // CheckPrice calls and Serialize all see the rounded value.
            this.SUPPLIER_VAT = Utils.Round(this.SUPPLIER_VAT, 0);

            // Each CheckPrice call receives by ref the value without VAT, a VAT slot and the value
            // with VAT, plus the rate, and may change any of them. Prices are checked first so
            // that any sums still zero below are rebuilt from the checked prices. The sums are
            // checked last.
            SstLoader.CheckPrice(ref this.producer_price0, ref extNDS, ref this.producer_price, this.SUPPLIER_VAT);
            SstLoader.CheckPrice(ref this.supplier_price0, ref extSSVAT, ref this.supplier_price, this.SUPPLIER_VAT);

            // Sums that are still zero here, for example when only unit prices were given, are
            // rebuilt from the checked prices and QUANTITY.
            if (this.supplier_sum == 0)
                this.supplier_sum = this.supplier_price * this.QUANTITY;

            if (this.supplier_svat == 0)
                this.supplier_svat = extSSVAT * this.QUANTITY;

            if (this.supplier_sum0 == 0)
                this.supplier_sum0 = this.supplier_price0 * this.QUANTITY;

            SstLoader.CheckPrice(ref this.supplier_sum0, ref this.supplier_svat, ref this.supplier_sum, this.SUPPLIER_VAT);
        }

        /// <summary>
        /// Removes every '%' and the surrounding spaces before conversion. Null returns 0 without
        /// calling Utils.GetDecimal.
        /// </summary>
        private decimal GetPercent(string val)
        {
            if (val == null)
                return 0;

            val = val.Replace("%", "").Trim();

            return Utils.GetDecimal(val);
        }

        /// <summary>
        /// Returns a DateTime argument unchanged, or tries a string against five patterns in order,
        /// where the first match decides. Null, other types, unmatched text and impossible dates
        /// give MinValue. The unescaped dot in each separator group matches any single character,
        /// so separators other than '.', '/' and '\' also match.
        /// </summary>
        private DateTime GetDate(object value)
        {
            if (value == null)
                return DateTime.MinValue;

            if (value is DateTime)
                return (DateTime)value;

            if (value is string)
            {
                string val = ((string)value).Trim();

                // The date-time form needs the time directly after the year or after a single 'T',
                // as in dd.MM.yyyyTHH:mm:ss.
                Regex regx = new Regex("^(?<Day>\\d{2})(.|/|\\\\)(?<Month>\\d{2})(.|/|\\\\)(?<Year>\\d{4})[T]?(?<Hour>\\d{2}):(?<Min>\\d{2}):(?<Sec>\\d{2})$");
                Regex regxdate = new Regex("^(?<Day>\\d{2})(.|/|\\\\)(?<Month>\\d{2})(.|/|\\\\)(?<Year>\\d{4})$");
                Regex regxdate2 = new Regex("^(?<Year>\\d{4})(.|/|\\\\)(?<Month>\\d{2})(.|/|\\\\)(?<Day>\\d{2})$");
                Regex regxdate3 = new Regex("^(?<Day>\\d{2})(.|/|\\\\)(?<Month>\\d{2})(.|/|\\\\)(?<Year>\\d{2})$");
                Regex regxdate4 = new Regex("^(?<Month>\\d{2})(.|/|\\\\)(?<Year>\\d{2})$");

                if (regx.IsMatch(val))
                {
                    Match match = regx.Match(val);

                    int year = int.Parse(match.Groups["Year"].Value);
                    int month = int.Parse(match.Groups["Month"].Value);
                    int day = int.Parse(match.Groups["Day"].Value);

                    int hour = int.Parse(match.Groups["Hour"].Value);
                    int minute = int.Parse(match.Groups["Min"].Value);
                    int second = int.Parse(match.Groups["Sec"].Value);

                    DateTime dt = DateTime.MinValue;

                    // An out-of-range part, such as month 13 or hour 25, makes the constructor
                    // throw. The exception is swallowed and MinValue is returned; the other
                    // branches below handle it the same way.
                    try
                    {
                        dt = new DateTime(year, month, day, hour, minute, second);
                    }
                    catch (Exception)
                    {
                    }

                    return dt;
                }
                else if (regxdate.IsMatch(val))
                {
                    Match match = regxdate.Match(val);
                    int year = int.Parse(match.Groups["Year"].Value);
                    int month = int.Parse(match.Groups["Month"].Value);
                    int day = int.Parse(match.Groups["Day"].Value);

                    DateTime dt = DateTime.MinValue;
                    try
                    {
                        dt = new DateTime(year, month, day);
                    }
                    catch (Exception)
                    {
                    }
                    return dt;
                }
                else if (regxdate2.IsMatch(val))
                {
                    Match match = regxdate2.Match(val);
                    int year = int.Parse(match.Groups["Year"].Value);
                    int month = int.Parse(match.Groups["Month"].Value);
                    int day = int.Parse(match.Groups["Day"].Value);

                    DateTime dt = DateTime.MinValue;

                    try
                    {
                        dt = new DateTime(year, month, day);
                    }
                    catch { };
                    return dt;
                }
                else if (regxdate3.IsMatch(val))
                {
                    Match match = regxdate3.Match(val);
                    string year = match.Groups["Year"].Value;
                    // A two-digit year takes the first two digits of the current year as its
                    // century, so 25 becomes 2025 while the clock is in the 2000s.
                    year = DateTime.Now.ToString("yyyy").Substring(0,2) + year;
                    int iyear = int.Parse(year);
                    int month = int.Parse(match.Groups["Month"].Value);
                    int day = int.Parse(match.Groups["Day"].Value);

                    DateTime dt = DateTime.MinValue;
                    try
                    {
                        dt = new DateTime(iyear, month, day);
                    }
                    catch (Exception)
                    {

                    }
                    return dt;
                }
                else if (regxdate4.IsMatch(val))
                {
                    // Month and two-digit year only, with the same century rule as above.
                    Match match = regxdate4.Match(val);
                    string year = match.Groups["Year"].Value;
                    year = DateTime.Now.ToString("yyyy").Substring(0, 2) + year;
                    int iyear = int.Parse(year);
                    int month = int.Parse(match.Groups["Month"].Value);
                    // A month/year value resolves to the last day of that month, for example
                    // "02/24" gives 2024-02-29. A month outside 1-12 leaves MinValue.
                    DateTime dt = DateTime.MinValue;
                    try
                    {
                        int day = CultureInfo.CurrentCulture.Calendar.GetDaysInMonth(iyear, month);
                        dt = new DateTime(iyear, month, day);
                    }
                    catch (Exception)
                    {

                    }
                    return dt;
                }
            }

            return DateTime.MinValue;
        }
    }

    /// <summary>
    /// Holds one parsed certificate. Both dates default to MinValue and the text fields to null
    /// until LoadCectificates sets them.
    /// </summary>
    public class CertificateItem
    {
        private DateTime cert_date = DateTime.MinValue;
        private DateTime cert_end_date = DateTime.MinValue;

        public CertificateItem()
        {
            this.CERT_ORGAN = null;
            this.CERT_NUMBER = null;
        }

        public string CERT_NUMBER
        {
            get;
            set;
        }

        public DateTime CERT_DATE
        {
            get { return this.cert_date; }
            set { this.cert_date = value; }
        }

        public string CERT_ORGAN
        {
            get;
            set;
        }

        public DateTime CERT_END_DATE
        {
            get { return this.cert_end_date; }
            set { this.cert_end_date = value; }
        }

        /// <summary>
        /// Writes all four fields in a fixed order whether or not they were set, so a certificate
        /// from a one-field record still passes MinValue dates to Utils.AddNode.
        /// </summary>
        public void Serialize(XmlNode root)
        {
            Utils.AddNode(root, "CERT_NUMBER", this.CERT_NUMBER);
            Utils.AddNode(root, "CERT_DATE", this.CERT_DATE);
            Utils.AddNode(root, "CERT_ORGAN", this.CERT_ORGAN);
            Utils.AddNode(root, "CERT_END_DATE", this.CERT_END_DATE);
        }
    }
}
