/*
 * Reads invoice rows from a dBASE file and turns them into digital invoices for one recipient,
 * then resolves their goods codes to GOODS records. Read first looks up the recipient's code in
 * SQL Server through LoadCodes and loads every file row through LoadData. It keeps only the rows
 * whose PODRCD equals that code and builds one GenericDigitalInvoice per NDOC value, with one item
 * per row. Supplier names come from GetSupplier, which accepts only contractors in the DISTRIBUTOR
 * group. The flag properties allow matching by code only, and the exposed delegates send that
 * matching to GetGoodsByCodeImpl and RefreshVariantsImpl, which return a candidate only when a
 * code points to a single GOODS record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.CommonEx;
using ralraRex.CommonEx.DataAccess;
using ralraRex.DigitalInvoice;
using ralraRex.Invoice.Import.DigitalInvoicesImport;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.GenericLoader;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.MidaVel
{
    [DigitalInvoiceReaderName("RIGLAV2", "Электронные накладные формата: Аптечная сеть (по кодам АП)")]
    public class GardeliaInvoiceReader : DigitalInvoiceReaderBase, IDigitalInvoiceImportSecurity
    {
        /// <summary>
        /// Creates the data service whose ConnectionString is used by every SQL Server query in
        /// this class; the import arguments are passed to the base class.
        /// </summary>
        public GardeliaInvoiceReader(ralraRex.Common.DigitalInvoice.ImportArgs pSupplier)
            : base(pSupplier)
        {
            bl = new DataService_BL();
        }

        /// <summary>
        /// Jet OLE DB connection to dBASE IV files; LoadData later formats it with the file's
        /// directory as the data source, so each .dbf file in that folder is read as a table.
        /// </summary>
        private readonly string connectionString = DBFUtils.FormatConnectionString(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=dBASE IV;");
        private readonly ralraRex.MetaData.Server.DataService_BL bl;

        public override string FileMask
        {
            get { return "*.dbf"; }
        }

        /// <summary>
        /// Together these flags limit goods matching to lookup by code: goods creation, matching by
        /// barcode, manual matching, matching by percent and matching by name are turned off, and
        /// the supplier code cannot be changed.
        /// </summary>
        public bool ForceUseSupplierGoodsInfo { get { return true; } }

        public bool UseSupplierGoodsInfo { get { return false; } }

        public bool CanCreateGoods { get { return false; } }

        public bool CanConcurByCode { get { return true; } }

        public bool CanConcurByBarcode { get { return false; } }

        public bool CanConcurManual { get { return false; } }

        public bool CanConcurByPercent { get { return false; } }

        public bool CanConcurByName { get { return false; } }

        public bool CanModifySupplierCode { get { return false; } }

        public bool UseSelectedSupplier { get { return false; } }

        /// <summary>
        /// Both delegates resolve codes through the single-candidate query in RefreshVariantsImpl.
        /// </summary>
        public GetGoodsDelegate GetGoodsByCode { get { return GetGoodsByCodeImpl; } }

        public RefreshVariantsDelegate RefreshVariants { get { return RefreshVariantsImpl; } }

        public GetSupplierDelegate GetSupplierDelegate { get { return GetSupplier; } }

        /// <summary>
        /// Throws when the context is missing or the recipient has no code. Otherwise returns one
        /// invoice per distinct NDOC among the matching rows, or an empty list when no row matches.
        /// </summary>
        public override IList<IDigitalInvoice> Read(string filePath, ParentContextData context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("Не задан контекст." + Environment.NewLine + "Продолжение невозможно");
            }

            // LoadCodes returns null when the recipient has no CONTRACTOR row; the empty
            // substitute has CONTRACTOR_CODE 0, so both that case and a stored code of 0 lead to
            // the exception below.
            var codes = LoadCodes(context) ?? new ContextDataCodes();

            if (codes.IsEmptyContractor)
            {
                throw new Exception("Не найден код АП выбранной аптеки." + Environment.NewLine + "Продолжение невозможно");
            }


            // The filter below compares text: code 1234 becomes "1234" with no padding or
            // separators, so a row is kept only when PODRCD is exactly that text. GroupBy keeps
            // the groups in the order their NDOC first appears and keeps the row order inside each
            // group.
            var result = new List<IDigitalInvoice>();

            // Загружаем данные накладной
            var data = LoadData(filePath);


            // Отбираем строки по коду АП аптеки, для которой формируется/проверяется накладная, и делим их по номерам накладных
            var groupedDatas = data
                .Where(w => codes.CONTRACTOR_CODE.ToString("#0") == w.PODRCD)
                .GroupBy(u => u.NDOC)
                .Select(s => new KeyValuePair<string, List<DigitalInvoiceDataRow>>(s.Key, s.ToList()))
                .ToList();

            // The option is read once per file; when it is true, each item from an unmarked row
            // gets OTHER_QTY equal to its quantity.
            bool MAKE_OTHER_QTY_EQL_DOC_QTY = ralraRex.MetaData.Core.Utils.GetBool(SysOption.GetValue("MAKE_OTHER_QTY_EQL_DOC_QTY_4DIGITAL_INVOICE"));

            // для каждого подмассива создаем свою накладную
            foreach (var groupedData in groupedDatas)
            {
                // The header fields (date, number, supplier, invoice and contract fields, source
                // totals) come from the group's first row only, so differing values on later rows
                // with the same NDOC are ignored.
                var dataRow = groupedData.Value.First();
                var digitalInvoice = new GenericDigitalInvoice
                {
                    Date = dataRow.DATEDOC,
                    DocumentNumber = dataRow.NDOC,
                };

                // SUPID goes to the numeric overload, which returns null unless a live DISTRIBUTOR
                // contractor has that A_COD; the name then stays unset, but SupplierCode is still
                // filled.
                var supplier = GetSupplier(dataRow.SUPID);
                if (supplier != null)
                {
                    digitalInvoice.Supplier = supplier.Name;
                }

                // Format "0" writes the number as a whole number with no grouping, e.g. 5021 gives
                // "5021".
                digitalInvoice.SupplierCode = dataRow.SUPID.ToString("0");
                digitalInvoice.Factura = dataRow.BILLNUM;
                digitalInvoice.Factura_Date = dataRow.BILLDT;
                digitalInvoice.ContrNum = dataRow.CONTR_NUM;
                digitalInvoice.ContrDate = dataRow.CONTR_DATE;
                // SumSrcDoc and NdsSrcDoc keep the totals stated in the file, while Sum and
                // SumByItems are rebuilt from the items below.
                digitalInvoice.SumSrcDoc = Convert.ToDecimal(dataRow.SUMDOCSNDS);
                digitalInvoice.NdsSrcDoc = Convert.ToDecimal(dataRow.SUMSNDS);
                digitalInvoice.IsFullDiscount = dataRow.IS_FULLDISCOUNT;

                // If any row carries marking codes, the invoice-level KIZ fields are filled from
                // the first rows that have them. A field stays unset when no marking row has a
                // non-blank value for it.
                var kizRows = groupedData.Value.AsParallel().Where(w => w.IsKiz).ToList();
                var potentialKiz = kizRows.Any();
                if (potentialKiz)
                {
                    // нам достаточно одного доступного кода
                    digitalInvoice.KizCode = kizRows.Select(f => f.KIZ_CODE).FirstOrDefault(s => !string.IsNullOrWhiteSpace(s));
                    digitalInvoice.KizCodeSup = kizRows.Select(f => f.KIZ_CODE_SUP).FirstOrDefault(s => !string.IsNullOrWhiteSpace(s));

                    // нам достаточно только одного ТИП_ПРИЕМКИ для ВСЕЙ накладной
                    digitalInvoice.KizAcceptionType = kizRows.Select(f => f.KizAcceptionType).FirstOrDefault(v => v.HasValue);
                }

                // The invoice is added before its items; the items appended later still show up
                // because the list holds the same object.
                result.Add(digitalInvoice);

                foreach (var row in groupedData.Value)
                {
                    var item = new GenericDigitalInvoiceItem();

                    // A certificate is attached to the series only if
                    // GenericCertificate.IsNullOrEmpty reports content, and the series is added to
                    // the item only if GenericSeries.IsNullOrEmpty does.
                    var series = new GenericSeries
                    {
                        SeriaNumber = row.SER,
                        BestBefore = row.GDATE
                    };

                    var cert = new GenericCertificate
                    {
                        CertDate = row.SERTDATE,
                        CertEndDate = row.GOD_SERT,
                        CertNumber = row.SERTIF,
                        CertOrgan = row.SERTORG,
                    };

                    if (!GenericCertificate.IsNullOrEmpty(cert))
                    {
                        series.Certificates.Add(cert);
                    }

                    if (!GenericSeries.IsNullOrEmpty(series))
                    {
                        item._Series.Add(series);
                    }

                    item.Barcode = row.EAN13;
                    item.CdNumber = row.NUMGTD;
                    item.Goods = row.NAME;
                    // "#0" writes whole digits with no separators and at least one digit, so 0
                    // gives "0".
                    item.GoodsCode = row.APCODE.ToString("#0");
                    item.Manufacturer = row.FIRM;
                    item.ManufacturerPriceWithoutVat = Convert.ToDecimal(row.PRICE1);
                    item.Quantity = Convert.ToDecimal(row.QNT);
                    // Marked rows never get OTHER_QTY here, whatever the option says.
                    if (!row.IsKiz && MAKE_OTHER_QTY_EQL_DOC_QTY)
                    {
                        item.OTHER_QTY = item.Quantity;
                    }

                    item.SupplierVat = Convert.ToDecimal(row.NDS);
                    item.SupplierPriceWithoutVat = Convert.ToDecimal(row.PRICE2N);
                    // Worked example: PRICE2N 100, NDS 10 and QNT 3 give SupplierPrice 110,
                    // SupplierSum 300, SupplierSumVat 330 and SupplierVatSum 30. NDS is used as a
                    // percentage rate, while PRCOPT is stored as given.
                    item.SupplierPrice = item.SupplierPriceWithoutVat * (1.0m + (item.SupplierVat / 100.0m));
                    item.SupplierSum = item.SupplierPriceWithoutVat * item.Quantity;
                    item.SupplierSumVat = item.SupplierPrice * item.Quantity;
                    item.SupplierVatSum = item.SupplierSumVat - item.SupplierSum;
                    item.SupplierAdprice = Convert.ToDecimal(row.PRCOPT);

                    item.Box = row.NKOROB;
                    item.RetailPriceVat = Convert.ToDecimal(row.WHCYLC);
                    item.SupplierCode = row.CODEPST;

                    item.OrderNumber = row.ORDER_NUMBER;
                    item.ProtectCode = row.PROTECT_CODE;
                    item.DateZ = row.DATEZ;
                    item.PRODUCER_RELEASE_DATE = row.PRODUCER_RELEASE_DATE;
                    // IsKiz and GTIN are set only when the invoice has at least one marked row,
                    // and GTIN only for marked rows whose GTIN is not blank; otherwise both keep
                    // the item's defaults.
                    if (potentialKiz)
                    {
                        item.IsKiz = row.IsKiz;

                        if (row.IsKiz && !string.IsNullOrWhiteSpace(row.GTIN))
                        {
                            item.GTIN = row.GTIN;
                        }
                    }

                    digitalInvoice.Items.Add(item);
                    // Both totals add the VAT-exclusive SupplierSum, so with the example above
                    // each one grows by 300, not 330.
                    digitalInvoice.SumByItems += item.SupplierSum;
                    digitalInvoice.Sum += item.SupplierSum;
                }
            }
            return result;
        }

        /// <summary>
        /// Загрузка данных накладной из файла
        /// </summary>
        /// <param name="filePath">Путь к файлу</param>
        /// <returns>Список строк заголовков накладной</returns>
        private List<DigitalInvoiceDataRow> LoadData(string filePath)
        {
            // Reads every row of the file in reader order into DigitalInvoiceDataRow objects; no
            // filtering happens here.
            var result = new List<DigitalInvoiceDataRow>();

            // The folder is the data source and the file name without its extension is the table
            // name, so in\inv1.dbf opens folder "in" and selects from [inv1].
            using (var connection = new OleDbConnection(string.Format(connectionString, Path.GetDirectoryName(filePath))))
            {
                using (var command = new OleDbCommand(string.Format(@"
                                                            SELECT
                                                            *
                                                            FROM [{0}]
                                                            ", Path.GetFileNameWithoutExtension(filePath)), connection))
                {
                    // Open failures and read failures are wrapped with different messages, and the
                    // provider's own error is kept as the inner exception.
                    try
                    {
                        connection.Open();
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Не удалось открыть файл.", ex);
                    }
                    try
                    {
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                result.Add(DigitalInvoiceDataRow.Create(reader));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception from executing the query, or from
                        // DigitalInvoiceDataRow.Create on any row, discards all rows read so far.
                        throw new Exception("Неверный формат данных.", ex);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Получение кода АП аптеки-получателя
        /// </summary>
        /// <param name="context">Контекст импорта</param>
        /// <returns>Код АП аптеки</returns>
        private ContextDataCodes LoadCodes(ParentContextData context)
        {
            // Runs one parameterised query for the recipient's IdRecipient; A_COD is aliased to
            // CONTRACTOR_CODE, the name of the ContextDataCodes property the loader fills.
            using (var dataSet = new DataSet())
            {
                const string SQL_TEXT = @"
SELECT 
    CONTRACTOR_CODE = A_COD 
FROM CONTRACTOR 
WHERE ID_CONTRACTOR = @ID_CONTRACTOR
";

                using (var connection = new SqlConnection(bl.ConnectionString))
                using (var adapter = new SqlDataAdapter(SQL_TEXT, connection))
                {
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@ID_CONTRACTOR", SqlDbType.BigInt)).Value = context.IdRecipient;
                    adapter.Fill(dataSet);
                }

                var loader = new SqlLoader<ContextDataCodes>();
                var datas = loader.GetList(dataSet.Tables[0]);
                // Returns the first mapped row, or null when the loader returns no rows or null;
                // Read replaces a null result with an empty code object.
                return (datas != null && datas.Count > 0) ? datas[0] : null;
            }
        }

        private string GetInvoiceItemGoodsCode(DigitalInvoiceItemGoodsLink item)
        {
            return item.InvoiceItemGoodsCode;
        }

        /// <summary>
        /// Collects match candidates for a batch of items and queries each distinct code that
        /// yields a match only once.
        /// </summary>
        private List<ConcurGoods> GetGoodsByCodeImpl(List<DigitalInvoiceItemGoodsLink> items, long idSupplier, DateTime invoiceDate)
        {
            var concurGoodses = new List<ConcurGoods>();
            foreach (var item in items)
            {
                var code = GetInvoiceItemGoodsCode(item);
                // This check works because RefreshVariantsImpl stamps each result with its code; a
                // code that yielded nothing leaves no entry, so it is queried again each time it
                // recurs.
                if (!concurGoodses.Exists(x => x.CODE == code))
                {
                    var cgs = RefreshVariantsImpl(code, invoiceDate);
                    concurGoodses.AddRange(cgs.ToArray());
                }
            }
            return concurGoodses;
        }

        /// <summary>
        /// Overload used by the RefreshVariants delegate; it passes on only the item's code and the
        /// invoice date.
        /// </summary>
        private List<ConcurGoods> RefreshVariantsImpl(DigitalInvoiceItemGoodsLink item, long idSupplier, DateTime invoiceDate)
        {
            return RefreshVariantsImpl(GetInvoiceItemGoodsCode(item), invoiceDate);
        }

        /// <summary>
        /// Returns at most one candidate, and an empty list when the code has no GOODS row or is
        /// ambiguous.
        /// </summary>
        private List<ConcurGoods> RefreshVariantsImpl(string code, DateTime invoiceDate)
        {
            var result = new List<ConcurGoods>();
            using (var connection = new SqlConnection(bl.ConnectionString))
            {
                // Example for one code: one active row returns its ID_GOODS, and two active rows
                // return nothing. With no active row, one excluded row is returned, but two
                // excluded rows return nothing. The branches never both return a row, because the
                // second requires that no active row exists and the first requires exactly one.
                const string SQL_TEXT = @"
SELECT   -- только один активный по этому коду
    ID_GOODS = MAX(G.ID_GOODS)
FROM GOODS G
WHERE G.DATE_EXCLUDED IS NULL
AND G.CODE = @CODE
GROUP BY G.CODE
HAVING COUNT(G.CODE)=1
UNION ALL
SELECT   -- только один неактивный и по этому коду и нет активных
    ID_GOODS = MAX(G.ID_GOODS)
FROM GOODS G
WHERE G.DATE_EXCLUDED IS NOT NULL
AND G.CODE = @CODE
AND NOT EXISTS (SELECT NULL 
                FROM GOODS G1
                WHERE G1.DATE_EXCLUDED IS NULL
                AND G1.CODE = G.CODE)
GROUP BY G.CODE
HAVING COUNT(G.CODE)=1
";

                using (var command = new SqlCommandEx(SQL_TEXT, connection))
                {
                    connection.Open();
                    command.AddParameterIn("@CODE", SqlDbType.VarChar, code);

                    // ExecuteScalar gives null when neither branch returns a row; DBNull and
                    // non-positive ids are treated the same way below.
                    var idGoodsObj = command.SqlCommand.ExecuteScalar();

                    if (idGoodsObj == null) return result;
                    if (idGoodsObj == DBNull.Value) return result;

                    var idGoods = ralraRex.MetaData.Core.Utils.GetLong(idGoodsObj);

                    if (idGoods <= 0) return result;

                    // The code is written onto the candidate so that GetGoodsByCodeImpl can
                    // recognise codes it has already handled.
                    var c = CustomGoodsConcur.GetConcurGoodsFromGoods(idGoods, 0, invoiceDate);
                    c.CODE = code;
                    result.Add(c);
                }
            }
            return result;
        }

        /// <summary>
        /// Converts the code with Utils.GetLong. A code that converts to 0 skips the query, and 0
        /// is also returned when no DISTRIBUTOR contractor matches.
        /// </summary>
        public long GetSupplier(string code)
        {
            var codeL = ralraRex.MetaData.Core.Utils.GetLong(code);
            if (codeL == 0)
            {
                return 0;
            }
            var supplier = GetSupplier(codeL);
            if (supplier != null)
            {
                return supplier.IdSupplier;
            }
            return 0;
        }

        /// <summary>
        /// Finds a contractor with the given A_COD that is not deleted and belongs, through a live
        /// link, to a live group with mnemocode DISTRIBUTOR.
        /// </summary>
        private Supplier GetSupplier(double supId)
        {
            // The assignment SELECT writes into output parameters: with no matching row they stay
            // NULL, and with several rows SQL Server keeps the values of the last row it
            // processes.
            const string SQL_TEXT = @"
SELECT 
    @IDSUPPLIER=C.ID_CONTRACTOR, 
    @NAME = LEFT(C.NAME,255) 
FROM CONTRACTOR C
WHERE C.DATE_DELETED IS NULL 
AND C.A_COD=@ACOD 
AND EXISTS (SELECT NULL    
            FROM CONTRACTOR_2_CONTRACTOR_GROUP C2CG 
            INNER JOIN CONTRACTOR_GROUP CG ON CG.ID_CONTRACTOR_GROUP = C2CG.ID_CONTRACTOR_GROUP
            WHERE C2CG.DATE_DELETED IS NULL
            AND CG.DATE_DELETED IS NULL
            AND C2CG.ID_CONTRACTOR = C.ID_CONTRACTOR
            AND CG.MNEMOCODE = 'DISTRIBUTOR')
";

            using (var t = new SqlConnection(bl.ConnectionString))
            using (var sqlCommand = new SqlCommandEx(SQL_TEXT, t))
            {
                t.Open();
                var idSupplierPr = new SqlParameter("@IDSUPPLIER", SqlDbType.BigInt) { Direction = ParameterDirection.Output };
                sqlCommand.Parameters.Add(idSupplierPr);

                // Size 255 matches the LEFT(C.NAME,255) in the query.
                var namePr = new SqlParameter("@NAME", SqlDbType.VarChar, 255) { Direction = ParameterDirection.Output };
                sqlCommand.Parameters.Add(namePr);

                var suPr = new SqlParameter("@ACOD", SqlDbType.BigInt)
                {
                    Value = supId
                };
                sqlCommand.Parameters.Add(suPr);

                sqlCommand.SqlCommand.ExecuteNonQuery();

                // The output values arrive as DBNull when no row matched; the cast to long relies
                // on the BigInt parameter type.
                var idSup = (idSupplierPr.Value == DBNull.Value) ? 0 : (long)idSupplierPr.Value;
                var nameSup = (namePr.Value == DBNull.Value) ? string.Empty : (string)namePr.Value;

                // A match with an empty name counts as not found, so the caller gets null.
                if (idSup > 0 && !String.IsNullOrEmpty(nameSup))
                {
                    return new Supplier { ACod = supId, IdSupplier = idSup, Name = nameSup };
                }
            }
            return null;
        }
    }
}
