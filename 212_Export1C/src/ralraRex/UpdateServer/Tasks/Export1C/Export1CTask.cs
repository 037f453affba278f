/*
 * Runs an export job that turns the result of a stored procedure into DBF files and delivers them.
 * Execute picks the procedure, passes the task settings to it as one XML parameter, and gets back
 * a DataSet. In that DataSet, table 0 describes the columns of each output file, and each later
 * table holds the rows for the file in the matching position. Export writes each non-empty data
 * table into a temporary session directory, and UploadFile either moves the file to a file-URI
 * directory or sends it through the job context's download manager. Every local file, and the
 * session directory, is removed afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.Remoting.Lifetime;
using System.Xml;
using ralraRex.CommonEx.DataAccess;
using ralraRex.Export1c;
using ralraRex.Export1c.Client;
using ralraRex.Hosts;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.ExternReport;
using ralraRex.MetaData.Server;

namespace ralraRex.UpdateServer.Tasks.Export1C
{
    public class Export1CTask : ITask
    {
        /// <summary>
        /// When this is null, UploadFile moves files to the settings URL as a local or network path
        /// instead of sending them.
        /// </summary>
        private readonly IJobContext _context;
        private readonly Export1CTaskSettings _export1CTaskSettings;
        /// <summary>
        /// Keeps the remoting lease of each send-data object alive while the download manager sends
        /// it, registered only for the duration of one Send.
        /// </summary>
        private readonly ClientSponsor _sponsor;

        public Export1CTask(IJobContext context, Export1CTaskSettings export1CTaskSettings)
        {
            _context = context;
            _export1CTaskSettings = export1CTaskSettings;
            _sponsor = new ClientSponsor();
        }

        public void Dispose()
        {
            
        }
        public void Execute()
        {
            var exportPlugin = new Export1cPlugin();
            var report = exportPlugin.GetChosenInSettingsReport();
            var internalProcName = Export1cPlugin.Default1cProcedureName;
            // The `is` test already excludes null. A chosen AbstractExport1cForm first creates its
            // embedded procedures on the plugin's connection and then supplies the procedure name
            // as Item2 of its tuple. Otherwise the plugin applies its native procedure and the
            // default name is kept.
            if (report != null && report is AbstractExport1cForm)
            {
                ((IExternalReportWithEmbeddedStoredProc)report).CreateStoredProcs(exportPlugin.ConnectionString);
                internalProcName = ((AbstractExport1cForm)report).GetStoredProcedureName().Item2;
            }
            else
            {
                exportPlugin.ApplyNativeProcedure();
            }
            Logger.Info(string.Format("Используется процедура экспорта в 1С {0}",internalProcName));
            // The whole settings document, under an XML root element, becomes the single NText
            // @XMLPARAM argument of the procedure.
            var xmlDoc = new XmlDocument();
            var root = Utils.AddNode(xmlDoc, "XML");
            _export1CTaskSettings.WriteXml(root);
            Logger.Trace(string.Format("@XMLPARAM = {0}",root.InnerXml));
            var result = CustomDataService.ExecStoredProc(internalProcName, new SqlParameter[]
                {
                    CustomDataService.CreateSqlParameter("@XMLPARAM", SqlDbType.NText, xmlDoc.InnerXml),
                }).AsDataSet();
            Export(result);
        }

        /// <summary>
        /// Fails with an exception when the procedure returned no tables or when table 0 yields no
        /// file definitions. Data table i (i ≥ 1) is written through definition i - 1.
        /// </summary>
        private void Export(DataSet ds)
        {
            
            if (ds.Tables.Count<1)
            {
                throw new Exception("Нет данных для экспорта !");
            }
            var dbfTables = GetDbfTables(ds.Tables[0]);
            if (dbfTables == null || dbfTables.Length<1)
            {
                throw new Exception("Нет данных для экспорта !");
            }

            // The finally block removes the session directory whether or not any file failed.
            var dir = DirUtils.CreateLocalSessionDir();
            try
            {
                foreach (DataTable tab in ds.Tables)
                {
                    // A data table with no rows produces no file, but its definition slot is still
                    // consumed by position.
                    if (tab.Rows.Count < 1) continue;
                    // Example: tables 0 (definitions), 1 and 2 map to dbfTables[0] and
                    // dbfTables[1]. Table 0 gets -1 and is skipped.
                    var ind = ds.Tables.IndexOf(tab) - 1;
                    if (ind < 0) continue;
                    // A random name with a .dbf extension keeps files from colliding inside the
                    // session directory.
                    var file = Path.GetRandomFileName();
                    file = Path.ChangeExtension(Path.Combine(dir, file), ".dbf");
                    
                    dbfTables[ind].Create(file);
                    using (var cn = dbfTables[ind].Open(file))
                    {
                        // CheckDos selects the DOS code page, otherwise the Windows one.
                        DbfUtils.SetDbfDos(file, _export1CTaskSettings.CheckDos
                            ? EDbfCodePage.Dos
                            : EDbfCodePage.Windows);
                        foreach (DataRow row in tab.Rows)
                        {
                            // Insert returning false aborts the whole export, reporting the
                            // failing row's 1-based position.
                            if (dbfTables[ind].Insert(cn, row)) continue;
                            throw new Exception(string.Format("Ошибка при выгрузке строки № {0}", tab.Rows.IndexOf(row) + 1));
                        }
                    }
                    // Upload starts only after the connection is disposed. The local copy is
                    // deleted even if upload fails. On the move path the file is already gone,
                    // which is why existence is checked.
                    try
                    {
                        UploadFile(file, _export1CTaskSettings.Url);
                    }
                    finally
                    {
                        if (File.Exists(file))
                        {
                            File.Delete(file);
                        }
                    }
                }
            }
            finally
            {
                DirUtils.RemoveDir(dir);
            }
        }

        private void UploadFile(string localFullName, string remoteUri)
        {
            // Without a context the URI must use the file scheme, or NotImplementedException is
            // thrown. The target directory is created if absent and the file keeps its random
            // name.
            if (_context == null)
            {
                var uri = new Uri(remoteUri);
                if (!uri.IsFile)
                {
                    throw new NotImplementedException("Путь к фалу должен быть локальным или сетевым.");
                }
                remoteUri = uri.LocalPath;
                if (!Directory.Exists(remoteUri))
                {
                    Directory.CreateDirectory(remoteUri);
                }
                var fileName = Path.GetFileName(localFullName);
                var move = Path.Combine(remoteUri, fileName);
                File.Move(localFullName,move);
                return;
            }
            // With a context the destination comes from the settings URL, not from remoteUri. A
            // FileName header carries only the base name, and the file is streamed read-only.
            var dwh = _context.ClientCollection.DownloadManager;
            if (dwh == null)
            {
                throw new Exception("Не найден менеджер загрузок");
            }
            ISendProto prot = new SendProtoBase(_export1CTaskSettings.Url);
            var head1 = new SendDataHeader("FileName", Path.GetFileName(localFullName));
            using (var fs = new FileStream(localFullName, FileMode.Open, FileAccess.Read, FileShare.Read, 4096))
            {
                var data = _context.CreateSendData(new[] { head1 }, fs);
                _sponsor.Register(data);
                dwh.Send(prot, data);
                _sponsor.Unregister(data);
            }
        }

        /// <summary>
        /// Returns null for a null table or one with no rows or columns. Definition rows are
        /// grouped by consecutive TABLE_NAME, so a new DbfTable starts whenever the name changes
        /// from the previous row. For example, names A, A, B, A give three tables: A, B, A.
        /// </summary>
        private DbfTable[] GetDbfTables(DataTable tab)
        {
            if (tab == null || tab.Rows.Count < 1 || tab.Columns.Count < 1)
            {
                return null;
            }
            List<DbfTable> fileList = new List<DbfTable>();

            string tabName = String.Empty;
            
            foreach (DataRow row in tab.Rows)
            {
                if (tabName != Utils.GetString(row["TABLE_NAME"]))
                {
                    var newTab = new ralraRex.CommonEx.DataAccess.DbfTable();
                    newTab.FileName = Utils.GetString(row["TABLE_NAME"]);
                    tabName = newTab.FileName;
                    fileList.Add(newTab);
                }
                // Date types become date columns, uniqueidentifier a 36-character column, and the
                // character types a character column sized by LENGTH. Every other type becomes
                // numeric with PRECISION and SCALE.
                switch (Utils.GetString(row["TYPE_NAME"]).ToLower())
                {
                    case "smalldatetime":
                    case "datetime":
                        fileList[fileList.Count - 1].Columns.Add(new DbfColumnDate(Utils.GetString(row["COLUMN_NAME"])));
                        break;
                    case "uniqueidentifier":
                        fileList[fileList.Count - 1].Columns.Add(new DbfColumnChar(Utils.GetString(row["COLUMN_NAME"]),36));
                        break;
                    case "char":
                    case "nchar":
                    case "varchar":
                    case "nvarchar":
                        fileList[fileList.Count - 1].Columns.Add(new DbfColumnChar(Utils.GetString(row["COLUMN_NAME"]), Utils.GetInt(row["LENGTH"])));
                        break;
                    default:
                        fileList[fileList.Count - 1].Columns.Add(new DbfColumnNum(Utils.GetString(row["COLUMN_NAME"]),Utils.GetInt(row["PRECISION"]),Utils.GetInt(row["SCALE"])));
                        break;
                }
                
            }
            return fileList.ToArray();
        }

        public event Action<TaskProgressEventArgs> Progress;

        private void OnProgress(TaskProgressEventArgs e)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            Action<TaskProgressEventArgs> progress = this.Progress;
            if (progress == null)
            {
                return;
            }
            progress(e);
        }

    }
}
