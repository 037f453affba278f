/*
 * Base for exporters: subclasses override Export, while Export2Txt and GetData4Export turn a
 * stored procedure result into a text file. GetData4Export runs the procedure with one XML
 * parameter and returns its first table. Export2Txt writes that table's rows between optional
 * prefix and postfix lines. Both show the wait cursor and report progress to the optional worker.
 * In their finally blocks both spin for one second before restoring the cursor and pumping
 * messages.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Text;

using ralraRex.CommonEx;
using ralraRex.Common;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Export.PharmReferenceExport.BusinessLogic;
using Logger = ralraRex.Common.Logger;

using System.ComponentModel;

namespace ralraRex.Export.PharmReferenceExport.Client
{
    /// <summary>
    /// Базовый класс для экспорта данных
    /// </summary>
    public abstract class ExporterBase : ExternalDataWorkerBase
    {
        public ExporterBase(BackgroundWorker worker)
            : base(worker)
        { }

        public ExporterBase()
        { }

        /// <summary>
        /// Does nothing by default; the directory, store ids and drug store id are interpreted only
        /// by overrides.
        /// </summary>
        public virtual void Export(string dbDirectoryPath, long[] storeId, long drugStoreId)
        { }

        /// <summary>
        /// Экспорт в текстовый файл результата хранимой процедуры.
        /// </summary>
        public bool Export2Txt(string procSource, string xmlParam, string fileTarget
                            , string[] prefix, string[] postfix)
        {
            bool result = false;
            if (_worker != null)
                _worker.ReportProgress(0);

            // A null table means no data or a failed query, already reported to the user, so no
            // file is created and false is returned.
            DataTable dt = GetData4Export(procSource, xmlParam, _worker);
            if (dt == null)
                return result;

            Cursor prevCursor = System.Windows.Forms.Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            if (_worker != null)
                _worker.ReportProgress(0);

            // The file is overwritten, not appended, and written in Windows-1251.
            StreamWriter sw = new StreamWriter(fileTarget, false, Encoding.GetEncoding(1251));//windows-1251
            try
            {
                if (prefix != null)
                    foreach (string s in prefix)
                        sw.WriteLine(s);

                int records = 0;
                foreach (DataRow row in dt.Rows)
                {
                    long start = DateTime.Now.Ticks;

                    string line = "";
                    // Column values are joined with no separator, so any field layout must come
                    // from the procedure's own column text; DBNull becomes an empty string.
                    foreach (DataColumn column in dt.Columns)
                    {
                        line += (row[column] == DBNull.Value) ? "" : Utils.GetString(row[column]);
                    }
                    sw.WriteLine(line);
                    records++;
                    // Example: with 3 rows the reports are 33, 66 and 100.
                    int PercentOfWork = 100 * records / dt.Rows.Count;
                    if (_worker != null)
                        _worker.ReportProgress(PercentOfWork);

                    // On each multiple of 5 percent the loop spins until the clock has moved at
                    // least one tick (100 ns) past the row's start time.
                    if (PercentOfWork % 5 == 0)
                    {
                        DateTime now;
                        do
                        {
                            now = DateTime.Now;
                        } while (now.Ticks - start < 1);
                    }
                            
                }
                if (postfix != null)
                    foreach (string s in postfix)
                        sw.WriteLine(s);

                result = true;
            }
            catch (Exception ex)
            {
                // A write error is only logged; result stays false, and lines already written
                // remain in the file.
                Logger.Error(ex.Message, ex);
            }
            finally
            {
                sw.Flush();
                sw.Close(); sw.Dispose();
                if (_worker != null)
                    _worker.ReportProgress(100);

                // Spins until 10,000,000 ticks, one second, have passed, then restores the cursor
                // saved before the work began.
                DateTime bDate = DateTime.Now;
                long buseTicks = bDate.Ticks;
                DateTime nowDate;
                do
                {
                    nowDate = DateTime.Now;
                } while (nowDate.Ticks - buseTicks < 10000000);

                Cursor.Current = prevCursor;
                Application.DoEvents();
            }
            return result;
        }

        public static DataTable GetData4Export(string procSource, string xmlParam, BackgroundWorker worker)
        {
            DataTable dt = null;
            Cursor prevCursor = System.Windows.Forms.Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            if (worker != null)
                worker.ReportProgress(0);

            DataService_BL svc = new DataService_BL();
            System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(svc.ConnectionString);
            try
            {
                conn.Open();

                using (System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(procSource, conn))
                {
                    command.CommandType = CommandType.StoredProcedure;

                    // The whole filter is passed as one NText parameter named @XMLPARAM, so the
                    // procedure must accept exactly that parameter.
                    command.Parameters.Add("@XMLPARAM", SqlDbType.NText).Value = xmlParam;

                    System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter(command);
                    DataSet ds = new DataSet();
                    adapter.Fill(ds);

                    // An empty result is shown to the user and null is returned; the finally block
                    // still runs, so the one-second wait and cursor restore happen on this path
                    // too.
                    if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                    {
                        MessageBox.Show("Нет данных для экспорта !", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return dt;
                    }
                    dt = ds.Tables[0];
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and shown in a dialog rather than rethrown, so callers only
                // see a null table.
                Logger.Error(ex.Message, ex);
                Logger.ShowDialog(ex);
            }
            finally
            {
                conn.Dispose();
                if (worker != null)
                    worker.ReportProgress(100);

                DateTime bDate = DateTime.Now;
                long buseTicks = bDate.Ticks;
                DateTime nowDate;
                do
                {
                    nowDate = DateTime.Now;
                } while (nowDate.Ticks - buseTicks < 10000000);

                Cursor.Current = prevCursor;
                Application.DoEvents();
            }
            return dt;
        }
    } //END ExporterBase
} //END
