/*
 * Reads DBF invoice files into digital invoice objects, using column names taken from an XML
 * settings file. The constructor loads those settings into a DbfMapper. Read copies the file to a
 * temporary file, queries the copy through ODBC or OLE DB into a DataSet, and passes the first
 * table to ReadInvoice. Each row becomes one item, and rows that share document number and date
 * are grouped under one invoice whose header comes from the first such row. Each item gets
 * re-decoded text, numbered supplier margins and derived price, VAT and sum values, and each
 * invoice finally gets SumByItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;

using ralraRex.MetaData.Core;
using ralraRex.Common.DigitalInvoice;
using ralraRex.DigitalInvoice;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;

using ralraRex.Common.DigitalInvoice.Interfaces;
using System.Xml;


namespace GenericDBFLoader
{
    /// <summary>
    /// Tags the reader with the identifier GENERIC_DBF_LOADER and a display caption.
    /// </summary>
    [DigitalInvoiceReaderName("GENERIC_DBF_LOADER", "Электронные накладные формата: DBF")]
    public class GenericDbfReader : DigitalInvoiceReaderBase
    {
        /// <summary>
        /// Mapper keys for the three supplier margin column templates; ReadSupplierMargins reads
        /// them, and all three must be mapped before any margin is read.
        /// </summary>
        public static readonly string FIELD_SUPPLIER_MARGINS_PRICE = "SUPPLIER_MARGINS_PRICE";
        public static readonly string FIELD_SUPPLIER_MARGINS_PERCENT = "SUPPLIER_MARGINS_PERCENT";
        public static readonly string FIELD_SUPPLIER_MARGINS_SUM = "SUPPLIER_MARGINS_SUM";

        /// <summary>
        /// Built once in the constructor and only read afterwards. It supplies the provider, the
        /// encoding, the important-symbol setting and the mapping from logical field names to DBF
        /// column names.
        /// </summary>
        readonly DbfMapper _mapper;

        /// <summary>
        /// Sentinel date that DBF sources use for an empty date; date reads treat it as "no date".
        /// </summary>
        readonly DateTime _minDbfDateTime = new DateTime(1899, 12, 30);

        /// <summary>
        /// Loads the XML settings from ImportArgs.XmlSettingsPath before the mapper is built. A
        /// failed load is rethrown with the settings path in the message and the original exception
        /// kept as inner exception.
        /// </summary>
        public GenericDbfReader(ImportArgs importArgs)
            : base(importArgs)
        {
            var mapperPath = base.ImportArgs.XmlSettingsPath;
            var mapperDocument = new XmlDocument();
            try
            {
                mapperDocument.Load(mapperPath);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Не удалось загрузить файл настроек\n{0}", mapperPath), ex);
            }

            _mapper = new DbfMapper();
            _mapper.Load(mapperDocument);
        }
        /// <summary>
        /// Only files matching this mask are offered to Read.
        /// </summary>
        public override string FileMask
        {
            get
            {
                return "*.dbf";
            }
        }

        /// <summary>
        /// Converts the sentinel empty date to DateTime.MinValue, so callers see a single "no date"
        /// value; any other value passes through unchanged.
        /// </summary>
        private DateTime GetDbfDate(DataRow row, string columnName)
        {
            var value = Utils.GetDate(row, columnName);
            if (value == _minDbfDateTime)
                return DateTime.MinValue;
            else
                return value;
        }

        /// <summary>
        /// Returns an empty list when no mapper exists. Otherwise it reads the whole file and
        /// returns one invoice per distinct document number and date pair.
        /// </summary>
        public override IList<IDigitalInvoice> Read(string filePath, ParentContextData data)
        {
            if (_mapper == null)
                return new List<IDigitalInvoice>();

            DataSet dataSet = new DataSet();

            // The query names the random temporary copy's file name as the table, with a .dbf
            // extension, so the SELECT works on the copy rather than on the caller's file.
            string tempFilePath = Path.Combine(Path.GetTempPath(), Path.ChangeExtension(Path.GetRandomFileName(), ".dbf"));
            File.Copy(filePath, tempFilePath, true);
            try
            {
                // Provider must be "ODBC" or "OLEDB"; with any other value no table is filled
                // before Tables[0] is read below.
                if (_mapper.Provider == "ODBC")
                {
                    OdbcConnection conn = new OdbcConnection(_mapper.GetConnectionString(tempFilePath));
                    OdbcCommand selectCmd = new OdbcCommand(
                        string.Format("SELECT * FROM [{0}]", Path.GetFileName(tempFilePath)), conn);
                    OdbcDataAdapter dataAdapter = new OdbcDataAdapter(selectCmd);
                    dataAdapter.Fill(dataSet);
                }
                else if (_mapper.Provider == "OLEDB")
                {
                    OleDbConnection conn = new OleDbConnection(_mapper.GetConnectionString(tempFilePath));
                    OleDbCommand selectCmd = new OleDbCommand(
                        string.Format("SELECT * FROM [{0}]", Path.GetFileName(tempFilePath)), conn);
                    OleDbDataAdapter dataAdapter = new OleDbDataAdapter(selectCmd);
                    dataAdapter.Fill(dataSet);
                }

                List<IDigitalInvoice> list = new List<IDigitalInvoice>();
                // Only the first table of the data set is read; a SELECT on a single file fills
                // one table.
                ReadInvoice(dataSet.Tables[0], list);
                return list;
            }
            finally
            {
                // Runs whether or not reading threw, so the temporary copy is removed in both
                // cases.
                if (File.Exists(tempFilePath))
                    File.Delete(tempFilePath);
            }
        }

        /// <summary>
        /// Makes one pass over the rows. Each row either starts a new invoice or is added to an
        /// existing one with the same DOC_NUMBER and DOC_DATE. Header fields are read only from the
        /// first row of each group, so later rows in the group add items only. SumByItems is filled
        /// only after all rows are read, because it needs the complete item list.
        /// </summary>
        private void ReadInvoice(DataTable table, List<IDigitalInvoice> invoiceList)
        {
            // Local shorthand that turns a logical field name into the configured column name.
            GetDbfFieldDelegate GetDbfField = new GetDbfFieldDelegate(_mapper.GetValue);

            foreach (DataRow invoiceRow in table.Rows)
            {
                // The number is decoded and trimmed before comparison, so values that differ only
                // in padding land in the same invoice.
                string docNumber = Trim(ConvertString(Utils.GetString(invoiceRow, GetDbfField("DOC_NUMBER")), _mapper.Encoding));
                DateTime docDate = GetDbfDate(invoiceRow, GetDbfField("DOC_DATE"));

                //Ищем накладные повтрориющему номеру даты
                IDigitalInvoice invoice = invoiceList.Find(inv =>
                    {
                        // The lookup is linear over invoices found so far; the as-cast skips list
                        // entries of other invoice types.
                        GenericDbfInvoice item = inv as GenericDbfInvoice;
                        return item != null && item.DOC_NUMBER == docNumber && item.DOC_DATE == docDate;
                    }
                    );

                GenericDbfInvoice genericDbfInvoice = invoice as GenericDbfInvoice;
                if (genericDbfInvoice == null)
                {
                    // Kept raw so that a null string gives a null KIZ_ACCEPTION_TYPE instead of a
                    // parsed value.
                    string kizAcceptionType = Utils.GetString(invoiceRow, GetDbfField("KIZ_ACCEPTION_TYPE"));

                    genericDbfInvoice = new GenericDbfInvoice
                        {
                            DOC_NUMBER = docNumber,
                            DOC_DATE = docDate,
                            PAY_DATE = GetDbfDate(invoiceRow, GetDbfField("PAY_DATE")),
                            FACTURA = Trim(ConvertString(Utils.GetString(invoiceRow, GetDbfField("FACTURA")), _mapper.Encoding)),
                            FACTURA_DATE = GetDbfDate(invoiceRow, GetDbfField("FACTURA_DATE")),
                            DOC_SUM = Utils.GetDecimal(invoiceRow, GetDbfField("DOC_SUM")),
                            DOC_SUM_VAT = Utils.GetDecimal(invoiceRow, GetDbfField("DOC_SUM_VAT")),
                            DOC_VAT_SUM = Utils.GetDecimal(invoiceRow, GetDbfField("DOC_VAT_SUM")),
                            PAYER_CODE = Utils.GetString(invoiceRow, GetDbfField("PAYER_CODE")),
                            PAYER_NAME = Trim(ConvertString(Utils.GetString(invoiceRow, GetDbfField("PAYER_NAME")), _mapper.Encoding)),
                            RECIPIENT_CODE = Utils.GetString(invoiceRow, GetDbfField("RECIPIENT_CODE")),
                            RECIPIENT_NAME = Trim(ConvertString(Utils.GetString(invoiceRow, GetDbfField("RECIPIENT_NAME")), _mapper.Encoding)),
                            SUPPLER_CODE = Utils.GetString(invoiceRow, GetDbfField("SUPPLER_CODE")),
                            SUPPLER_NAME = Trim(ConvertString(Utils.GetString(invoiceRow, GetDbfField("SUPPLER_NAME")), _mapper.Encoding)),
                            MCode = Utils.GetString(invoiceRow, GetDbfField("MCODE")),
                            LotNum = Utils.GetString(invoiceRow, GetDbfField("LOT_NUM")),
                            GK = Utils.GetString(invoiceRow, GetDbfField("GK")),
                            ORDER_NUMBER = Trim(ConvertString(Utils.GetString(invoiceRow, GetDbfField("ORDER_NUMBER")), _mapper.Encoding)),
                            BUYER_FIO = Trim(ConvertString(Utils.GetString(invoiceRow, GetDbfField("BUYER_FIO")), _mapper.Encoding)),
                            BUYER_PHONE = Trim(ConvertString(Utils.GetString(invoiceRow, GetDbfField("BUYER_PHONE")), _mapper.Encoding)),
                            KIZ_ACCEPTION_TYPE = (kizAcceptionType == null) ? null : (short?)Utils.GetShort(kizAcceptionType),
                            KIZ_CODE = Utils.GetString(invoiceRow, GetDbfField("KIZ_CODE")),
                            KIZ_CODE_SUP = Utils.GetString(invoiceRow, GetDbfField("KIZ_CODE_SUP")),
                        };
                    invoiceList.Add(genericDbfInvoice);
                }
                // Each row, whether new or grouped, adds exactly one item.
                ReadInvoiceItem(genericDbfInvoice, invoiceRow);
            }

            foreach (GenericDbfInvoice invoice in invoiceList)
            {
                invoice.SumByItems = CalcSumByItems(invoice);
            }
        }

        /// <summary>
        /// Null-safe trim: returns null for null and trims the string otherwise.
        /// </summary>
        private string Trim(string value)
        {
            if (value == null)
                return null;
            return value.Trim();
        }

        /// <summary>
        /// Picks one basis for the invoice total from the first item that has a usable value,
        /// checked in this order: SUPPLIER_SUM, then SUM_VAT with VAT and VAT sum, then PRICE with
        /// QUANTITY, then PRICE_VAT with VAT and QUANTITY. That basis is then applied to every
        /// item. Example: if the first item has SUPPLIER_SUM 0 but price 10 and quantity 2, the
        /// price basis is chosen and the result is the sum of price times quantity over all items.
        /// If no item qualifies, the result is 0.
        /// </summary>
        private decimal CalcSumByItems(GenericDbfInvoice invoice)
        {
            bool useSapplierSum = false;
            bool useSupplierPrice = false;
            bool useSupplierSumVat = false;
            bool useSupplierPriceVat = false;
            // Each break ends the scan, so at most one of the four flags is set.
            foreach (GenericDbfInvoiceItem item in invoice.Items)
            {
                if (item.SUPPLIER_SUM > 0)
                {
                    useSapplierSum = true;
                    break;
                }
                if (item.SUPPLIER_SUM_VAT > 0 && item.SUPPLIER_VAT > 0 && item.SUPPLIER_VAT_SUM > 0)
                {
                    useSupplierSumVat = true;
                    break;
                }
                if (item.SUPPLIER_PRICE > 0 && item.QUANTITY > 0)
                {
                    useSupplierPrice = true;
                    break;
                }
                if (item.SUPPLIER_PRICE_VAT > 0 && item.SUPPLIER_VAT > 0 && item.QUANTITY > 0)
                {
                    useSupplierPriceVat = true;
                    break;
                }
            }

            decimal result = 0;

            if (useSapplierSum)
            {
                foreach (GenericDbfInvoiceItem item in invoice.Items)
                    result += item.SUPPLIER_SUM;
            }

            if (useSupplierSumVat)
            {
                foreach (GenericDbfInvoiceItem item in invoice.Items)
                    result += item.SUPPLIER_SUM_VAT - item.SUPPLIER_VAT_SUM;
            }

            if (useSupplierPriceVat)
            {
                foreach (GenericDbfInvoiceItem item in invoice.Items)
                    result += item.SUPPLIER_PRICE_VAT / (1m + item.SUPPLIER_VAT / 100m) * item.QUANTITY;
            }

            if (useSupplierPrice)
            {
                foreach (GenericDbfInvoiceItem item in invoice.Items)
                    result += item.SUPPLIER_PRICE * item.QUANTITY;
            }

            return result;
        }

        /// <summary>
        /// Builds one item from a row and appends it to the invoice. Margins are read before
        /// CalculateEmptyValues runs, and the item is added only after both steps, so the invoice
        /// sees finished values.
        /// </summary>
        private void ReadInvoiceItem(GenericDbfInvoice invoice, DataRow row)
        {
            GetDbfFieldDelegate GetDbfField = new GetDbfFieldDelegate(_mapper.GetValue);

            // Kept as a string so that a null value gives a null IS_KIZ instead of a parsed bool.
            string isKizValue = Trim(ConvertString(Utils.GetString(row, GetDbfField("IS_KIZ")), _mapper.Encoding));

            GenericDbfInvoiceItem item = new GenericDbfInvoiceItem
            {
                GOODS_CODE = Trim(ConvertString(Utils.GetString(row, GetDbfField("GOODS_CODE")), _mapper.Encoding)),
                GOODS_NAME = Trim(ConvertString(Utils.GetString(row, GetDbfField("GOODS_NAME")), _mapper.Encoding)),
                PRODUCER = Trim(ConvertString(Utils.GetString(row, GetDbfField("PRODUCER")), _mapper.Encoding)),
                COUNTRY = Trim(ConvertString(Utils.GetString(row, GetDbfField("COUNTRY")), _mapper.Encoding)),
                QUANTITY = Utils.GetDecimal(row, GetDbfField("QUANTITY")),
                PRODUCER_PRICE = Utils.GetDecimal(row, GetDbfField("PRODUCER_PRICE")),
                SUPPLIER_PRICE = Utils.GetDecimal(row, GetDbfField("SUPPLIER_PRICE")),
                SUPPLIER_PRICE_VAT = Utils.GetDecimal(row, GetDbfField("SUPPLIER_PRICE_VAT")),
                SUPPLIER_VAT = ReaderUtils.GetVat(row, GetDbfField("SUPPLIER_VAT")),
                SUPPLIER_SUM = Utils.GetDecimal(row, GetDbfField("SUPPLIER_SUM")),
                SUPPLIER_SUM_VAT = Utils.GetDecimal(row, GetDbfField("SUPPLIER_SUM_VAT")),
                SUPPLIER_VAT_SUM = Utils.GetDecimal(row, GetDbfField("SUPPLIER_VAT_SUM")),
                SUPPLIER_ADPRICE = Utils.GetDecimal(row, GetDbfField("SUPPLIER_ADPRICE")),
                BARCODE = Trim(ConvertString(Utils.GetString(row, GetDbfField("BARCODE")), _mapper.Encoding)),
                CD_NUMBER = Trim(ConvertString(Utils.GetString(row, GetDbfField("CD_NUMBER")), _mapper.Encoding)),
                SERIA_NUMBER = Trim(ConvertString(Utils.GetString(row, GetDbfField("SERIA_NUMBER")), _mapper.Encoding)),
                DATE_PRODUCTION = GetDbfDate(row, GetDbfField("DATE_PRODUCTION")),
                BEST_BEFORE = GetDbfDate(row, GetDbfField("BEST_BEFORE")),
                CERT_NUMBER = Trim(ConvertString(Utils.GetString(row, GetDbfField("CERT_NUMBER")), _mapper.Encoding)),
                CERT_ORGAN = Trim(ConvertString(Utils.GetString(row, GetDbfField("CERT_ORGAN")), _mapper.Encoding)),
                CERT_DATE = GetDbfDate(row, GetDbfField("CERT_DATE")),
                CERT_END_DATE = GetDbfDate(row, GetDbfField("CERT_END_DATE")),
                REG_CERT_DATE = GetDbfDate(row, GetDbfField("REG_CERT_DATE")),
                REG_CERT_NAME = Trim(ConvertString(Utils.GetString(row, GetDbfField("REG_CERT_NAME")), _mapper.Encoding)),
                REG_CERT_ORGAN = Trim(ConvertString(Utils.GetString(row, GetDbfField("REG_CERT_ORGAN")), _mapper.Encoding)),
                PRICE_CL = Utils.GetDecimal(row, GetDbfField("RETAIL_PRICE_VAT")),
                IS_KIZ = (isKizValue == null) ? null : (bool?)Utils.GetBool(isKizValue),
                GTIN = Utils.GetString(row, GetDbfField("GTIN"))
            };

            // Assigned only when the value is neither MinValue nor the DBF sentinel; otherwise the
            // property keeps its default.
            var dateValue = Utils.GetDate(row, GetDbfField("PRODUCER_RELEASE_DATE"));
            if (dateValue != DateTime.MinValue && dateValue != _minDbfDateTime)
                item.PRODUCER_RELEASE_DATE = dateValue;

            dateValue = Utils.GetDate(row, GetDbfField("DATE_ENTER_CIRCULATION"));
            if (dateValue != DateTime.MinValue && dateValue != _minDbfDateTime)
                item.DATE_ENTER_CIRCULATION = dateValue;

            // The important flag is read only when the IMPORTANT field is mapped. Any failure,
            // including a mapped column that is not in the table, is rethrown with a message and
            // the original exception attached.
            string importantField = GetDbfField("IMPORTANT");
            if (!string.IsNullOrEmpty(importantField))
            {
                try
                {
                    string importantValue = Trim(ConvertString(Utils.GetString(row[importantField]), _mapper.Encoding));
                    // With a configured symbol, the flag is a case-insensitive match against it.
                    // Without one, GetBoolExact parses the value. The two conditions are
                    // complementary, so exactly one of them applies.
                    if (!string.IsNullOrEmpty(_mapper.ImportantSymbol))
                        item.Important = _mapper.ImportantSymbol.Equals(importantValue, StringComparison.InvariantCultureIgnoreCase);
                    if (string.IsNullOrEmpty(_mapper.ImportantSymbol))
                        item.Important = Utils.GetBoolExact(importantValue);
                }
                catch (Exception e)
                {
                    throw new Exception(string.Format("Ошибка получения значения признака ЖНВЛП: {0}", e.Message), e);
                }
            }

            string fieldRegisterPrice = GetDbfField("REGISTER_PRICE");
            // RegisterPrice is set only when the field is mapped, so an unmapped field leaves the
            // item's default.
            if (!string.IsNullOrEmpty(fieldRegisterPrice))
            {
                item.RegisterPrice = Utils.GetDecimal(row, fieldRegisterPrice);
            }

            item.BOX = Utils.GetString(row, GetDbfField("BOX"));
            item.DENOMINATOR = (int)Utils.GetInt(row, GetDbfField("DENOMINATOR"));
            // COST is stored per unit: the column total divided by quantity. Example: 150 over 3
            // gives 50, and a quantity of 0 gives 0 instead of dividing.
            item.COST = item.QUANTITY == 0 ? 0 : Utils.GetDecimal(row, GetDbfField("COST")) / item.QUANTITY;
            item.ID_AUCTION_ORDER = Utils.GetLong(row, GetDbfField("ID_AUCTION_ORDER"));

            ReadSupplierMargins(item, row);

            CalculateEmptyValues(item);

            invoice.Items.Add(item);
        }

        /// <summary>
        /// Reads a series of numbered margin column triples (price, percent, sum) until the table
        /// lacks a column or a value is null. Margin numbers start at 1 and rise by one.
        /// </summary>
        private void ReadSupplierMargins(GenericDbfInvoiceItem item, DataRow row)
        {
            string supplierMarginsPriceColumnTemplate = _mapper.GetValue(FIELD_SUPPLIER_MARGINS_PRICE);
            string supplierMarginsPercentColumnTemplate = _mapper.GetValue(FIELD_SUPPLIER_MARGINS_PERCENT);
            string supplierMarginsSumColumnTemplate = _mapper.GetValue(FIELD_SUPPLIER_MARGINS_SUM);

            // If any of the three templates is unmapped, no margins are read at all.
            if (
                string.IsNullOrWhiteSpace(supplierMarginsPriceColumnTemplate)
                || string.IsNullOrWhiteSpace(supplierMarginsPercentColumnTemplate)
                || string.IsNullOrWhiteSpace(supplierMarginsSumColumnTemplate)
                )
                return;

            // Trailing digits are stripped so the configured name can point at the first column.
            // Example: a template MARG_P1 becomes MARG_P, and the loop then tries MARG_P1, MARG_P2
            // and so on.
            supplierMarginsPriceColumnTemplate = ClearTrailingDigits(supplierMarginsPriceColumnTemplate);
            supplierMarginsPercentColumnTemplate = ClearTrailingDigits(supplierMarginsPercentColumnTemplate);
            supplierMarginsSumColumnTemplate = ClearTrailingDigits(supplierMarginsSumColumnTemplate);

            int numberMargins = 1;
            string columnNameSupplierMarginsPrice = GetColumnName(supplierMarginsPriceColumnTemplate, numberMargins);
            string columnNameSupplierMarginsPercent = GetColumnName(supplierMarginsPercentColumnTemplate, numberMargins);
            string columnNameSupplierMarginsSum = GetColumnName(supplierMarginsSumColumnTemplate, numberMargins);
            // Ends at the first number for which any of the three columns is missing from the
            // table.
            while (row.Table.Columns.Contains(columnNameSupplierMarginsPrice)
                && row.Table.Columns.Contains(columnNameSupplierMarginsPercent)
                && row.Table.Columns.Contains(columnNameSupplierMarginsSum)
                )
            {
                // A null price or percent ends the series; since nothing follows the loop, this
                // break and the return below have the same effect.
                if (
                    row.IsNull(columnNameSupplierMarginsPrice)
                    || row.IsNull(columnNameSupplierMarginsPercent)
                    )
                    break;

                if (row.IsNull(columnNameSupplierMarginsSum)) //Для НАЗНП есть вариант, что сумма не задана - тогда рассчитывается позже
                    return;

                item.AddSupplierMargin(
                    numberMargins,
                    Utils.GetDecimal(row, columnNameSupplierMarginsPrice),
                    Utils.GetDecimal(row, columnNameSupplierMarginsPercent),
                    Utils.GetDecimal(row, columnNameSupplierMarginsSum)
                    );

                numberMargins++;
                columnNameSupplierMarginsPrice = GetColumnName(supplierMarginsPriceColumnTemplate, numberMargins);
                columnNameSupplierMarginsPercent = GetColumnName(supplierMarginsPercentColumnTemplate, numberMargins);
                columnNameSupplierMarginsSum = GetColumnName(supplierMarginsSumColumnTemplate, numberMargins);
            }
        }

        /// <summary>
        /// Removes only digits at the end, so for example A1B2 becomes A1B. Null or blank input is
        /// returned unchanged.
        /// </summary>
        private static string ClearTrailingDigits(string str)
        {
            if (string.IsNullOrWhiteSpace(str))
                return str;
            return System.Text.RegularExpressions.Regex.Replace(str, @"\d+$", string.Empty);
        }

        private static string GetColumnName(string columnNameTemplate, int number)
        {
            return string.Format("{0}{1}", columnNameTemplate, number);
        }

        /// <summary>
        /// Fills values whose field is unmapped, judged by the mapping and not by the row's values.
        /// The order matters: price first, then price with VAT (which may use the derived price),
        /// then the VAT rate (which uses both), then the sums and finally the VAT sum. A division
        /// by zero is caught and leaves that value as it was read.
        /// </summary>
        private void CalculateEmptyValues(GenericDbfInvoiceItem item)
        {
            GetDbfFieldDelegate GetDbfField = new GetDbfFieldDelegate(_mapper.GetValue);

            if (string.IsNullOrEmpty(GetDbfField("SUPPLIER_PRICE")))
            {
                if (!string.IsNullOrEmpty(GetDbfField("SUPPLIER_SUM")) && !string.IsNullOrEmpty(GetDbfField("QUANTITY")))
                    try
                    {
                        // Example: SUPPLIER_SUM 120 and QUANTITY 4 give a unit price of 30,
                        // rounded to 4 places.
                        item.SUPPLIER_PRICE = Math.Round(item.SUPPLIER_SUM / item.QUANTITY, 4);
                    }
                    catch (DivideByZeroException) { }
                else if (!string.IsNullOrEmpty(GetDbfField("SUPPLIER_PRICE_VAT")) && !string.IsNullOrEmpty(GetDbfField("SUPPLIER_VAT")))
                    item.SUPPLIER_PRICE = Math.Round(item.SUPPLIER_PRICE_VAT / (1m + item.SUPPLIER_VAT / 100m), 4);
                else if (!string.IsNullOrEmpty(GetDbfField("SUPPLIER_SUM_VAT"))
                    && !string.IsNullOrEmpty(GetDbfField("QUANTITY"))
                    && !string.IsNullOrEmpty(GetDbfField("SUPPLIER_VAT")))
                    try
                    {
                        decimal supplierSumOne = item.SUPPLIER_SUM_VAT / item.QUANTITY;
                        item.SUPPLIER_PRICE = Math.Round(supplierSumOne / (1m + item.SUPPLIER_VAT / 100m), 4);
                    }
                    catch (DivideByZeroException) { }
                else if (!string.IsNullOrEmpty(GetDbfField("SUPPLIER_VAT_SUM"))
                    && !string.IsNullOrEmpty(GetDbfField("QUANTITY"))
                    && !string.IsNullOrEmpty(GetDbfField("SUPPLIER_PRICE_VAT")))
                    try
                    {
                        // The per-unit VAT is subtracted from the VAT-inclusive unit price.
                        decimal supplierVatSumOne = item.SUPPLIER_VAT_SUM / item.QUANTITY;
                        item.SUPPLIER_PRICE = item.SUPPLIER_PRICE_VAT - supplierVatSumOne;
                    }
                    catch (DivideByZeroException) { }
            }

            if (string.IsNullOrEmpty(GetDbfField("SUPPLIER_PRICE_VAT")))
            {
                if (!string.IsNullOrEmpty(GetDbfField("SUPPLIER_VAT")))
                    item.SUPPLIER_PRICE_VAT = Math.Round(item.SUPPLIER_PRICE * (1m + item.SUPPLIER_VAT / 100m), 4);
                else if (!string.IsNullOrEmpty(GetDbfField("SUPPLIER_SUM_VAT")) && !string.IsNullOrEmpty(GetDbfField("QUANTITY")))
                    try
                    {
                        item.SUPPLIER_PRICE_VAT = Math.Round(item.SUPPLIER_SUM_VAT / item.QUANTITY, 4);
                    }
                    catch (DivideByZeroException) { }
                else if (!string.IsNullOrEmpty(GetDbfField("SUPPLIER_VAT_SUM")) && !string.IsNullOrEmpty(GetDbfField("QUANTITY")))
                    try
                    {
                        item.SUPPLIER_PRICE_VAT = item.SUPPLIER_PRICE + Math.Round(item.SUPPLIER_VAT_SUM / item.QUANTITY, 4);
                    }
                    catch (DivideByZeroException) { }
            }

            if (string.IsNullOrEmpty(GetDbfField("SUPPLIER_VAT")))
                try
                {
                    // Recovers the rate from the two unit prices. Example: 110 / 100 - 1 = 0.1,
                    // times 100 gives 10, rounded to 0 places through Utils.Round.
                    item.SUPPLIER_VAT = Utils.Round((item.SUPPLIER_PRICE_VAT / item.SUPPLIER_PRICE - 1m) * 100m, 0);
                }
                catch (DivideByZeroException) { }

            // Sums are derived only when QUANTITY is mapped; otherwise the values read from the
            // row stay.
            if (string.IsNullOrEmpty(GetDbfField("SUPPLIER_SUM")) && !string.IsNullOrEmpty(GetDbfField("QUANTITY")))
                item.SUPPLIER_SUM = item.SUPPLIER_PRICE * item.QUANTITY;

            if (string.IsNullOrEmpty(GetDbfField("SUPPLIER_SUM_VAT")) && !string.IsNullOrEmpty(GetDbfField("QUANTITY")))
                item.SUPPLIER_SUM_VAT = item.SUPPLIER_PRICE_VAT * item.QUANTITY;

            // The VAT sum is the difference of the two totals, so it relies on both sums being
            // final by this point.
            if (string.IsNullOrEmpty(GetDbfField("SUPPLIER_VAT_SUM")))
                item.SUPPLIER_VAT_SUM = item.SUPPLIER_SUM_VAT - item.SUPPLIER_SUM;
        }

        /// <summary>
        /// Преобразование строки, если ее исходные данные не в той кодировке, в которой ее отображать
        /// </summary>
        /// <param name="s">Исходная строка</param>
        /// <param name="enc">Кодировка исходной строки</param>
        /// <returns></returns>
        public string ConvertString(string s, EncodingEnum enc)
        {
            // Null passes through as null.
            if (s == null)
                return null;

            // The string is first turned back into bytes: through code page 866 for ODBC, or
            // through the system default encoding otherwise. Those bytes are then decoded with the
            // encoding set in the mapping.
            var bytes = _mapper.Provider == "ODBC"
                            ? Encoding.GetEncoding(866).GetBytes(s)
                            : Encoding.Default.GetBytes(s);

            // EncodingEnum.Default matches no case, so for it the original string is returned
            // unchanged.
            switch (enc)
            {
                case EncodingEnum.DOS:
                    s = Encoding.GetEncoding(866).GetString(bytes);
                    break;
                case EncodingEnum.Win:
                    s = Encoding.GetEncoding(1251).GetString(bytes);
                    break;
            }
            return s;
        }
    }

    /// <summary>
    /// Chooses how ConvertString re-decodes text: DOS as code page 866, Win as 1251, Default as no
    /// change.
    /// </summary>
    public enum EncodingEnum
    {
        Win,
        DOS,
        Default
    }

    public class ReaderUtils
    {
        /// <summary>
        /// Returns 0 for a null row, an unmapped name, a missing column, a null or DBNull value, or
        /// an empty string. Strings have "%" removed and are trimmed, so "20%" reaches
        /// Utils.GetDecimal as "20"; non-string values are passed to Utils.GetDecimal as they are.
        /// </summary>
        public static decimal GetVat(DataRow row, string columnName)
        {
            if (row == null)
                return 0m;

            if (string.IsNullOrEmpty(columnName))
                return 0m;

            DataColumn column = row.Table.Columns[columnName];
            if (column == null)
                return 0m;

            object value = row[columnName];
            if (value == null)
                return 0m;

            if (value == DBNull.Value)
                return 0m;

            string stringValue = value as string;
            if (stringValue != null)
            {
                if (string.IsNullOrEmpty(stringValue))
                    return 0m;

                value = stringValue.Replace("%", "").Trim();
            }

            return Utils.GetDecimal(value);
        }
    }

    /// <summary>
    /// Same signature as DbfMapper.GetValue; the reader uses it to wrap that method as a short
    /// local name.
    /// </summary>
    public delegate string GetDbfFieldDelegate(string invoiceField);
}
