/*
 * Reads a fixed sequence of source tables from a chosen file over an OLE DB (Jet) connection and
 * pushes their rows to SQL Server in batches. StartImport builds the connection string, then runs
 * LoadTables inside a progress dialog on a background worker. After the dialog closes, it appends
 * the collected log text to a file and offers to open it. LoadTables walks the list from
 * TablesForImport_Class and, for each table, first runs the table's SQL script if it has one. It
 * then turns each reader row into a DATA child under a shared XML node and, every PacketSize rows,
 * sends the whole document to IMPORT_BL.Save before clearing that node.
 */
using System;
using System.Data.OleDb;
using System.Xml;
using ralraRex.ExpandedRangeImport.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.Controls;
using ralraRex.CommonEx.DataAccess;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;

namespace ralraRex.ExpandedRangeImport
{
    public class Import
    {
        /// <summary>
        /// Set by StartImport from the chosen file and read by LoadTables, so it must be filled
        /// before LoadTables runs.
        /// </summary>
        private string connString = string.Empty;
        /// <summary>
        /// Reused for every batch: each Save sends its full InnerXml, so the node holding the rows
        /// is emptied after each send.
        /// </summary>
        private XmlDocument doc = new XmlDocument();
        private ralraRex.ExpandedRangeImport.Client.IMPORT_BL bl = new ralraRex.ExpandedRangeImport.Client.IMPORT_BL();
        /// <summary>
        /// Never assigned in this class, so Path.Combine(dirName, logName) yields just logName, the
        /// same relative path that File.AppendAllText writes to.
        /// </summary>
        private string dirName = string.Empty;
        private string logName = "Import_EXT_DCT.log";
        /// <summary>
        /// Matches BackgroundWorker.ReportProgress(int, object), so that method can be wrapped
        /// directly as the progress callback.
        /// </summary>
        private delegate void ReportProgressDelegate(int percent, object userState);
        /// <summary>
        /// Log text for one run; LoadTables recreates it and StartImport writes it out after the
        /// dialog closes.
        /// </summary>
        private StringBuilder importProgress;
        /// <summary>
        /// Static, so the table list is built once and shared by every Import instance in the
        /// process.
        /// </summary>
        private static List<TableForImport> tablesForImport_Class;
        public void StartImport(string fileName)
        {
            // A null or empty file name does nothing: no dialog is shown and no log is written.
            if (string.IsNullOrEmpty(fileName)) return;
            // The file path becomes the Jet data source; the string is then passed through
            // DBFUtils.FormatConnectionString before use.
            connString = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};User Id=admin;Password=;", fileName);
            connString = DBFUtils.FormatConnectionString(connString);

            using (ProgressDialog dlg = new ProgressDialog())
            {
                dlg.Init("Подождите. Идет загрузка данных...", false, true, new object[0]);
                // The sender is the dialog's BackgroundWorker; its ReportProgress method becomes
                // the progress callback for LoadTables.
                dlg.DoWork += delegate(object sender, DoWorkEventArgs e)
                             {
                                 BackgroundWorker worker = (BackgroundWorker)sender;
                                 LoadTables(new ReportProgressDelegate(worker.ReportProgress));
                             }; //LoadTables
                dlg.ShowDialog();
                // If the worker reported an error, the method returns without writing the log or
                // showing the completion message.
                if (dlg.Error != null) return;
            } //using
            // Appends rather than overwrites, so each run adds its block after the earlier ones.
            File.AppendAllText(logName, importProgress.ToString());
            if (File.Exists(Path.Combine(dirName, logName)))
            {
                if (MessageBox.Show(string.Format("Импорт завершен.\r\nПротокол импорта сохранен в файле {0}.\r\nПоказать протокол?", Path.Combine(dirName, logName)), "Импорт", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Process.Start(new ProcessStartInfo(Path.Combine(dirName, logName)) { UseShellExecute = true });
                }
            }
            else
                MessageBox.Show("Импорт завершен.", "Импорт", MessageBoxButtons.OK);
        }

        private void LoadTables(ReportProgressDelegate reportProgress)
        {
            // Rows for each batch are added as DATA children of this node; RemoveAll later empties
            // the node, but the node itself stays in doc.
            var xmlDoc = doc.AddNode("XML");

            importProgress = new StringBuilder();
            string printTableName = null;
            string currentImportProc = null;
            // Both values are reset for each table: bufferSize is the table's batch size, and
            // countAllRowInTable is the running total shown in progress and in the log.
            int bufferSize = 0, countAllRowInTable = 0;

            importProgress.AppendLine();
            importProgress.Append(string.Format("Начало импорта {0}\r\n", DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss")));
            try
            {
                using (OleDbConnection conn = new OleDbConnection(connString))
                {
                    conn.Open();
                    List<TableForImport> list = TablesForImport_Class();
                    foreach (var tableForImport in list)
                    {
                        // A failure inside one table is logged here, and the user decides whether
                        // to move on to the next table.
                        try
                        {
                            bufferSize = tableForImport.PacketSize();
                            countAllRowInTable = 0;
                            currentImportProc = tableForImport.ImportProcName();
                            printTableName = tableForImport.TableDescription();
                            importProgress.Append(string.Format("{0} Начало импорта таблицы: {1}\r\n", DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss"), printTableName));
                            // The script runs on SQL Server through its own connection before the
                            // source query is opened.
                            if (!string.IsNullOrEmpty(tableForImport.ScriptBeforeImport()))
                                bl.ExecuteSQL(tableForImport.ScriptBeforeImport());
                            using (OleDbCommand command = new OleDbCommand(tableForImport.DataSourceQuery(), conn))
                            {
                                using (OleDbDataReader reader = command.ExecuteReader())
                                {

                                // iCounter counts rows in the current batch. For example, with
                                // PacketSize 500 and 1200 rows, saves happen after rows 500 and
                                // 1000, and the last 200 are saved below.
                                int iCounter = 0;
                                while (reader.Read())
                                {
                                    var dataNode = xmlDoc.AddNode("DATA");

                                    TableRowForImport tableRow = tableForImport.CreateRow();
                                    tableRow.FromReader(reader);
                                    tableRow.ToXml(dataNode);

                                    iCounter++;
                                    countAllRowInTable++;
                                    // bufferSize must be positive; a zero makes the modulo throw,
                                    // and the per-table catch reports it.
                                    if (iCounter % bufferSize == 0)
                                    {
                                        // Each batch is a separate Save with its own connection,
                                        // so batches already sent stay saved if a later one fails.
                                        bl.Save(doc, currentImportProc);
                                        xmlDoc.RemoveAll();
                                        iCounter = 0;

                                        // The percent is always 0; only the message text shows
                                        // progress.
                                        reportProgress.Invoke(0, string.Format("Таблица: {0}; обработано: {1} записей", printTableName, countAllRowInTable));
                                    } //if               
                                } //while

                                // Sends the partial last batch; it is skipped when the row count
                                // is an exact multiple of the batch size, because that batch was
                                // already saved above.
                                if (iCounter > 0)
                                {
                                    bl.Save(doc, currentImportProc);
                                    xmlDoc.RemoveAll();
                                    reportProgress.Invoke(0, string.Format("Таблица: {0}; обработано: {1} записей", printTableName, countAllRowInTable));
                                } //if
                                } //using reader
                            } //using
                            importProgress.Append(string.Format("{0} Конец импорта таблицы:  {1}; обработано записей: {2}\r\n",
DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss"), printTableName, countAllRowInTable));
                        }
                        catch (Exception ex)
                        {
                            importProgress.Append(string.Format("{0}\r\n", ex.Message));

                            // Choosing No ends the loop; the closing log line after the loop is
                            // still written.
                            if (MessageBox.Show(
                                                string.Format("Ошибка: {0}\r\nПродолжить импорт?", ex.Message),
                                                string.Format("Импорт таблицы: {0}", printTableName),
                                                MessageBoxButtons.YesNo) == DialogResult.No)
                                break;
                        } //try                                                                
                    } //foreach                    
                } //using 
                importProgress.Append(string.Format("Конец импорта {0} ", DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss")));
                importProgress.AppendLine();
            }
            catch (Exception exc)
            {
                // Reached for errors outside the per-table handler, such as failing to open the
                // source file; the closing log line is then skipped.
                importProgress.Append(string.Format("{0}\r\n", exc.Message));
                MessageBox.Show(exc.Message, "Импорт", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Fills the static list once; its order is the order in which LoadTables imports the
        /// tables.
        /// </summary>
        private static List<TableForImport> TablesForImport_Class()
        {
            if (tablesForImport_Class == null)
            {
                tablesForImport_Class = new List<TableForImport>();
                tablesForImport_Class.Add(new EXT_DCT_TRADE_NAME());
                tablesForImport_Class.Add(new EXT_DCT_INN());
                tablesForImport_Class.Add(new EXT_DCT_REG());
                tablesForImport_Class.Add(new EXT_DCT_INSTR());
                tablesForImport_Class.Add(new EXT_DCT_EXPITERM());
                tablesForImport_Class.Add(new EXT_DCT_DOSAGE());
                tablesForImport_Class.Add(new EXT_DCT_QTY_IN_PACK());
                tablesForImport_Class.Add(new EXT_DCT_PACK());
                tablesForImport_Class.Add(new EXT_DCT_ATC());
                tablesForImport_Class.Add(new EXT_DCT_PHARM_GROUP());
                tablesForImport_Class.Add(new EXT_DCT_DRUG_FORM());
                tablesForImport_Class.Add(new EXT_DCT_STORE_COND());
                tablesForImport_Class.Add(new EXT_DCT_DRUG_DOS());
                tablesForImport_Class.Add(new EXT_DCT_MNF_SUM());
                tablesForImport_Class.Add(new EXT_DCT_BAD());
                tablesForImport_Class.Add(new EXT_DCT_BAD_CLASS());
                tablesForImport_Class.Add(new EXT_DCT_BAD_2_CLASS());
                tablesForImport_Class.Add(new EXT_DCT_MNF());
                tablesForImport_Class.Add(new EXT_DCT_COUNTRY());
            }
            return tablesForImport_Class;
        }
    }
}
