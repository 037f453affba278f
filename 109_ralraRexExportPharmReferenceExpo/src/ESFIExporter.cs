/*
 * Exports stock-detail records for the selected stores into a dBase table named assort, using the
 * Jet OLE DB provider. Export builds an OR filter from the store ids and loads the rows through
 * the business logic. It then calls CreateTable, which deletes any old file, creates the table
 * with SQL and patches the field sizes in the file header. CreateTable also sets the connection
 * string that Export uses later, so it must run before the connection opens. Each record is
 * checked against the column widths. A row that would be truncated is written to the form's
 * message buffer instead of being inserted. Progress goes to the optional BackgroundWorker.
 */
using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.IO;
using System.Text;
using ralraRex.CommonEx.DataAccess;
using ralraRex.Export.PharmReferenceExport.BusinessObjects;

namespace ralraRex.Export.PharmReferenceExport.Client
{
    /// <summary>
    /// Выгрузчик остатков по складам в таблицу ДБФ
    /// </summary>
    public class ESFIExporter : ExporterBase
    {
        /// <summary>
        /// Null when the parameterless constructor is used; Export then writes rejection messages
        /// into a throwaway StringBuilder.
        /// </summary>
        private FrmExportBase form;
        #region Constructors

        public ESFIExporter(BackgroundWorker worker, FrmExportBase frmExportBase)
            : base(worker)
        {
            form = frmExportBase;
        }

        public ESFIExporter()
        {
        }

        #endregion

        /// <summary>
        /// Stays null until CreateTable runs, so it must not be used before that call.
        /// </summary>
        private string _connectionString;
        /// <summary>
        /// Ends with a backslash once Export has normalised it. It is the Jet data source and the
        /// prefix of the .dbf file name.
        /// </summary>
        private string _dbDirectoryPath;

        public override void Export(string dbDirectoryPath, long[] storeId, long drugStoreId)
        {
            if (_worker != null)
                _worker.ReportProgress(0);

            _dbDirectoryPath = dbDirectoryPath;
            var egkStockDetailBl = new BusinessLogic.EGK_STOCK_DETAIL_BL();
            if (egkStockDetailBl == null)
                throw new Exception("Не удалось создать экземпляр BL");

            System.Collections.IList coll = null;
            var filter = "";
            // Example: storeId {3, 7} builds "ID_STORE=3 OR ID_STORE=7 OR ", and Remove(Length -
            // 4) drops the trailing " OR ". When storeId is null or empty, coll stays null and the
            // check below throws.
            if (storeId != null && storeId.Length != 0)
            {
                foreach (var store in storeId)
                    filter = filter + "ID_STORE=" + store.ToString() + " OR ";
                coll = egkStockDetailBl.List(filter.Remove(filter.Length - 4));
            }
            if (coll == null || coll.Count == 0)
            {
                // The caller gets the literal message "NoRecords" when there is no data.
                throw new Exception("NoRecords");
            }

            // CreateTable joins the directory and the table name directly, so the separator must
            // already be present. An empty path throws here.
            if (_dbDirectoryPath[_dbDirectoryPath.Length - 1] != '\\')
                _dbDirectoryPath += '\\';

            const string tableName = "assort";
            // This call fills _connectionString, which the connection below needs.
            CreateTable(tableName, true);

            using (var conn = new OleDbConnection(_connectionString))
            {
                try
                {
                    // Cancellation is checked once, before the loop. When it fires, the early
                    // return also skips the final 100% report.
                    if (_worker != null && _worker.CancellationPending)
                    {
                        return;
                    }
                    conn.Open();
                    var messages = form != null ? form.Messages : new StringBuilder();
                    var sbError = new StringBuilder();
                    foreach (EGK_STOCK_DETAIL esfi in coll)
                    {
                        // IndexOf searches the list for every row. Example: the row at index 50 of
                        // 200 reports 25.
                        var progress = (100 * coll.IndexOf(esfi)) / coll.Count;
                        if (_worker != null)
                            _worker.ReportProgress(progress);
                        // Cleared for each record so that errors from the previous row do not
                        // carry over.
                        sbError.Length = 0;

                        // The lengths are compared with the NUMERIC widths in CreateTable: 6, 11,
                        // 11, 4 and 2, and a minus sign counts. Example: ID_EGK 1234567 formats as
                        // "1234567", which is 7 characters, more than 6, so the row is rejected.
                        var id = esfi.ID_EGK.ToString("##################0");
                        if (id.Length>6)
                        {
                            sbError.AppendLine("Усечение данных в поле DRUG_ID");
                        }
                        var rem = esfi.REMAINS.ToString("##################0.00");
                        if (rem.Length > 11)
                        {
                            sbError.AppendLine("Усечение данных в поле QTTY");
                        }
                        var price = esfi.LOT_PRICE_VAT.ToString("##################0.00");
                        if (price.Length > 11)
                        {
                            sbError.AppendLine("Усечение данных в поле PRICE");
                        }
                        var orgId = esfi.CONTRACTOR_ESFI.ToString("##################0");
                        if (orgId.Length > 4)
                        {
                            sbError.AppendLine("Усечение данных в поле ORG_ID");
                        }
                        var deptNum = esfi.MNEMOCODE_ESFI.ToString("##################0");
                        if (deptNum.Length > 2)
                        {
                            sbError.AppendLine("Усечение данных в поле DEPT_NUM");
                        }

                        // A rejected row is reported with all five formatted values and each field
                        // that overflows; nothing is inserted for it.
                        if (sbError.Length > 0)
                        {
                            messages.AppendFormat("Не вставлена строка:  {0}  {1}  {2}  {3}  {4}{5}", id,rem,price,orgId,deptNum, Environment.NewLine);
                            messages.AppendLine(sbError.ToString());
                        }
                        else
                            Insert(tableName, 
                                new object[] { esfi.ID_EGK, esfi.REMAINS, esfi.LOT_PRICE_VAT, esfi.CONTRACTOR_ESFI, esfi.MNEMOCODE_ESFI }, 
                            conn);
                    }
                }
                finally
                {
                    if(conn!=null)
                    conn.Dispose();
                }
                if (_worker != null)
                    _worker.ReportProgress(100);
            }
        }

        /// <summary>
        /// When rewriteExisting is set, any existing file is deleted first. The method then points
        /// the connection at the directory, runs CREATE TABLE and patches the header. It writes the
        /// shared _connectionString as a side effect.
        /// </summary>
        protected void CreateTable(string tableName, bool rewriteExisting)
        {
            var fileName = string.Format("{0}{1}.dbf", _dbDirectoryPath, tableName);
            if (rewriteExisting && File.Exists(fileName))
            {
                File.Delete(fileName);
            }


            // The data source is the directory, not a file; the table name picks the .dbf file
            // inside it.
            _connectionString = string.Format(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=dBase 5.0",
                                             _dbDirectoryPath);

            // The result of this call replaces the connection string that Export opens later.
            _connectionString = DBFUtils.FormatConnectionString(_connectionString);
            using (var conn = new OleDbConnection(_connectionString))
            {
                conn.Open();
                try
                {
                    var c = new OleDbCommand();
                    c.Connection = conn;
                    var s = String.Format("CREATE TABLE {0} (DRUG_ID NUMERIC(6,0), QTTY NUMERIC(11,2), PRICE NUMERIC(11, 2), ORG_ID NUMERIC(4,0), DEPT_NUM NUMERIC(2,0))", tableName);
                    c.CommandText = s;
                    c.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    conn.Close();
                }

            }
            // Runs after the connection is closed so the file can be opened for writing.
            CorrectFieldLength(fileName);

        }

        /// <summary>
        /// Overwrites a length and decimal-count byte pair in each of the five field descriptors
        /// that follow the 32-byte header. The pairs match, in order, the precision and scale in
        /// the CREATE TABLE statement, so a change to the columns must be made in both places.
        /// </summary>
        private static void CorrectFieldLength(string fileName)
        {
            using (var s = File.Open(fileName, FileMode.Open))
            {
                var b = new byte[2];
                s.Seek(32, SeekOrigin.Begin);

                // The first pair is written at offset 48. Each block then skips the rest of its
                // 32-byte descriptor to reach the same place in the next one.
                s.Seek(16, SeekOrigin.Current);
                b[0] = 6;
                b[1] = 0;
                s.Write(b, 0, b.Length);
                s.Seek(16 - b.Length, SeekOrigin.Current);

                s.Seek(16, SeekOrigin.Current);
                b[0] = 11;
                b[1] = 2;
                s.Write(b, 0, b.Length);
                s.Seek(16 - b.Length, SeekOrigin.Current);

                s.Seek(16, SeekOrigin.Current);
                b[0] = 11;
                b[1] = 2;
                s.Write(b, 0, b.Length);
                s.Seek(16 - b.Length, SeekOrigin.Current);

                s.Seek(16, SeekOrigin.Current);
                b[0] = 4;
                b[1] = 0;
                s.Write(b, 0, b.Length);
                s.Seek(16 - b.Length, SeekOrigin.Current);

                s.Seek(16, SeekOrigin.Current);
                b[0] = 2;
                b[1] = 0;
                s.Write(b, 0, b.Length);
                s.Seek(16 - b.Length, SeekOrigin.Current);
            }
        }

        /// <summary>
        /// OleDbCommand binds parameters by position, so the Add order must follow both the VALUES
        /// list and the order of the values array that Export builds.
        /// </summary>
        protected void Insert(string tableName, object[] values, OleDbConnection conn)
        {
            var cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandText =
                String.Format("INSERT INTO {0} (DRUG_ID, QTTY, PRICE, ORG_ID, DEPT_NUM) values (@DRUG_ID, @QTTY, @PRICE, @ORG_ID, @DEPT_NUM)", tableName);
            
            cmd.Parameters.Add("@DRUG_ID", OleDbType.Integer);
            cmd.Parameters["@DRUG_ID"].Value = Convert.ToInt64(values[0]);
            
            // Quantity and price are bound as Currency, taken from decimals.
            cmd.Parameters.Add("@QTTY", OleDbType.Currency);
            cmd.Parameters["@QTTY"].Value = Convert.ToDecimal(values[1]);
            
            cmd.Parameters.Add("@PRICE", OleDbType.Currency);
            cmd.Parameters["@PRICE"].Value = Convert.ToDecimal(values[2]);
            
            cmd.Parameters.Add("@ORG_ID", OleDbType.Integer);
            cmd.Parameters["@ORG_ID"].Value = Convert.ToInt64(values[3]);
            
            cmd.Parameters.Add("@DEPT_NUM", OleDbType.Integer);
            cmd.Parameters["@DEPT_NUM"].Value = Convert.ToInt64(values[4]);

            cmd.ExecuteNonQuery();

        }
    }
}
