/*
 * Runs snapshot (initial load) export and import against the shared replication connection. Export
 * holds the R_EX application lock, prepares temp objects, gets the list of export procedures,
 * writes one XML file per table plus a manifest into a work folder, packs it into a rar archive,
 * sends it to the configured export access point and archives it. Import holds the R_IM lock,
 * unpacks the archive, reads the manifest, loads every file into temp tables and then runs each
 * table's import procedure. Progress goes through one static callback set by BeginUpdate, which
 * also routes SQL Server info messages into it until EndUpdate. Messages carry "@Title:",
 * "@ProgressMax:" and "@Progress:" keys separated by semicolons.
 */
using System;
using System.Linq;

namespace ReplicationLib
{
    public class SnapshotManager
    {
        #region LogWrite

        /// <summary>
        /// Static, so all instances share one callback and the latest BeginUpdate replaces it;
        /// while it is null, WriteLog drops every message.
        /// </summary>
        static EventHandler<ReplicationLib.Snapshot.SnapshotExportProgressEventArgs> m_WriteToLog;

        /// <summary>
        /// Call before an export or import to receive progress. Each call adds another InfoMessage
        /// handler, so two calls without EndUpdate log every server message twice.
        /// </summary>
        public void BeginUpdate(System.EventHandler<ReplicationLib.Snapshot.SnapshotExportProgressEventArgs> aWriteToLog)
        {
            if (aWriteToLog == null)
                throw new ArgumentNullException();

            m_WriteToLog = aWriteToLog;

            //info
            ralraRex.Replication.ReplicationConnection.Connection.FireInfoMessageEventOnUserErrors = true;
            // With FireInfoMessageEventOnUserErrors true, server errors of user-error severity
            // arrive as InfoMessage events rather than exceptions, and this handler logs them.
            ralraRex.Replication.ReplicationConnection.Connection.InfoMessage +=
                    new System.Data.SqlClient.SqlInfoMessageEventHandler(ConnectionFireInfoMessage);
        }

        /// <summary>
        /// Removing a new delegate works because delegates to the same static method compare equal;
        /// one subscription is removed per call. The log callback itself stays set.
        /// </summary>
        public void EndUpdate()
        {
            if (ralraRex.Replication.ReplicationConnection.Connection != null)
            {
                ralraRex.Replication.ReplicationConnection.Connection.InfoMessage -=
                    new System.Data.SqlClient.SqlInfoMessageEventHandler(ConnectionFireInfoMessage);
            }
        }

        /// <summary>
        /// Each SqlError in the message batch becomes its own log line.
        /// </summary>
        private static void ConnectionFireInfoMessage(object sender, System.Data.SqlClient.SqlInfoMessageEventArgs e)
        {
            foreach (System.Data.SqlClient.SqlError oError in e.Errors)
            {
                WriteLog(oError.Message);
            }
        }

        #region WriteLog
        static void WriteLog(string format, params object[] args)
        {
            WriteLog(string.Format(format, args));
        }

        /// <summary>
        /// Null or empty text is skipped, and the callback is raised with a null sender. Reading
        /// the field into a local once means the null check and the call use the same delegate.
        /// </summary>
        static void WriteLog(string aLog)
        {
            var o = m_WriteToLog;
            if (o == null)
                return;
            if (string.IsNullOrEmpty(aLog))
                return;
            o(null, new ReplicationLib.Snapshot.SnapshotExportProgressEventArgs(aLog));
        }

        #endregion
        #endregion

        /// <summary>
        /// Progress runs from 1 to 6 against a maximum of 6, one step per WriteLog. The finally
        /// block releases R_EX on every exit path, so any step that throws still leaves the lock
        /// released.
        /// </summary>
        public void SnapshotExport(Guid aIdReplicationConfig, ReplicationLib.Snapshot.REPLICATION_SNAPSHOT_CONFIG aReplicationSnapShotConfig = null)
        {
            int i = 0;
            try
            {
                WriteLog("@Title:{0};@ProgressMax:{1};@Progress:{2}", "Создание файла начальной выгрузки.", 6, ++i);
                string s;
                // On failure SetAppLock returns false and its message, which becomes the exception
                // text.
                if (!ralraRex.Replication.ReplicationConnection.SetAppLock(ralraRex.Replication.EReplicationLockResource.R_EX, out s))
                    throw new Exception(s);
                WriteLog("@Title:{0};@Progress:{1}", "Создание временных таблиц.", ++i);
                ralraRex.Replication.Replication_BL.ReplSnapshotExportCreateTempObject(aIdReplicationConfig);
                WriteLog("@Title:{0};@Progress:{1}", "Получение данных для экспорта.", ++i);
                var replProcExportList = ralraRex.Replication.Replication_BL.ReplSnapshotExport(aIdReplicationConfig, aReplicationSnapShotConfig);
                WriteLog("@Title:{0};@Progress:{1}", "Создание файла сессии начальной выгрузки.", ++i);
                // Returns the full path of the packed archive inside the export temp directory.
                var packName = ExecuteCreateSnapshotFile(replProcExportList, aIdReplicationConfig);
                WriteLog("@Title:{0};@Progress:{1}", "Отправка файла данных в глобальное хранилище.", ++i);
                ExecuteMoveSnapshotFileToGlobalStore(packName);
                WriteLog("@Title:Имя файла: {0};@Progress:{1}",
                    System.IO.Path.GetFileName(packName), ++i);
                // The archive is moved only after the send to the global store has returned.
                ralraRex.Replication.ReplicationUtils.MoveToArchive(packName);
            }
            finally
            {
                ralraRex.Replication.ReplicationConnection.ReleaseAppLock(ralraRex.Replication.EReplicationLockResource.R_EX);

            }
        }

        /// <summary>
        /// Builds the manifest document in memory while writing one XML file per returned table
        /// into a fresh work folder, then saves the manifest, packs the folder and returns the
        /// archive path. Any exception is logged in full and rethrown.
        /// </summary>
        private string PrepareSession(ReplicationLib.Client.IReplicationSessionDataSetExport aRsdse, ralraRex.Replication.REPLICATION_SESSION aSession)
        {
            try
            {
                var fe = new ReplicationLib.Client.ReplicationFileExchanger(aSession.ID_CONTRACTOR_FROM_GLOBAL);
                string workDir = ralraRex.Replication.ReplicationUtils.WorkFolderExportUniqueName(true);
                // These two tables still get their own data file, but no manifest ROW and no
                // DoExport call, so the importer's manifest loop never handles them.
                string[] listNotSplited = new string[] { "REPLICATION_SESSION", "REPLICATION_SESSION_ITEM" };

                //Создаем доументы Манифест
                var docRoot = new System.Xml.XmlDocument();
                var nodeXml = ralraRex.MetaData.Core.Utils.AddNode(docRoot, "XML");
                var nodeHead = ralraRex.MetaData.Core.Utils.AddNode(nodeXml, "HEADER");
                ralraRex.MetaData.Core.Utils.AddNode(nodeHead, "ID_SESSION", aSession.ID_REPLICATION_SESSION);
                ralraRex.MetaData.Core.Utils.AddNode(nodeHead, "SESSION_NUMBER", aSession.SESSION_NUMBER);
                ralraRex.MetaData.Core.Utils.AddNode(nodeHead, "REPLICATION_VERSION", ralraRex.Replication.Replication_BL.ReplicationVersion());
                ralraRex.MetaData.Core.Utils.AddNode(nodeHead, "REPLICATION_MODEL", aSession.REPLICATION_MODEL);
                ralraRex.MetaData.Core.Utils.AddNode(nodeHead, "CONTRACTOR_FROM_GLOBAL_CODE", ralraRex.Replication.ReplicationUtils.ContractorFromGlobalCode(aSession));
                ralraRex.MetaData.Core.Utils.AddNode(nodeHead, "ID_CONTRACTOR_FROM_GLOBAL", aSession.ID_CONTRACTOR_FROM_GLOBAL);
                ralraRex.MetaData.Core.Utils.AddNode(nodeHead, "CONTRACTOR_TO_GLOBAL_CODE", ralraRex.Replication.ReplicationUtils.ContractorToGlobalCode(aSession));
                ralraRex.MetaData.Core.Utils.AddNode(nodeHead, "ID_CONTRACTOR_TO_GLOBAL", aSession.ID_CONTRACTOR_TO_GLOBAL);

                try
                {
                    // The outer loop steps through data sets and the inner one through pairs of a
                    // data table and a one-row info table describing it.
                    while (aRsdse.GetNextDs())
                    {
                        while (aRsdse.GetNextTablePaire())
                        {
                            System.Data.DataTable data = aRsdse.GetTableData();
                            System.Data.DataTable info = aRsdse.GetTableInfo();
                            // The info table must hold exactly one row; it supplies TABLE_NAME,
                            // FILE_NAME, IMPORT_PROCEDURE and the other ROW values.
                            if (info.Rows.Count != 1)
                            {
                                string tableInfo = string.Format("Таблица № {0}, колонка {1}", 0, info.Columns[0].ColumnName);
                                throw new Exception("Ожидается заголовок таблицы. " + tableInfo);
                            }

                            if (info.Rows.Count == 0)
                            {
                                string tableInfo = string.Format("Таблица № {0}, колонка {1}", 1, info.Columns[0].ColumnName);
                                throw new Exception("Ожидается, что таблица будет содержать данные. " + tableInfo);
                            }
                            // Names are uppercased, e.g. "orders" becomes "ORDERS"; a null value
                            // turns into "" and fails the check below.
                            var tableName = (ralraRex.MetaData.Core.Utils.GetString(info.Rows[0], "TABLE_NAME") ?? "").ToUpper();
                            if (string.IsNullOrEmpty(tableName))
                            {
                                throw new Exception("Не указано имя таблицы");
                            }

                            var fileName = (ralraRex.MetaData.Core.Utils.GetString(info.Rows[0], "FILE_NAME") ?? "").ToUpper();
                            if (string.IsNullOrEmpty(fileName))
                            {
                                throw new Exception("Не указано имя файла для таблицы " + tableName);
                            }

                            var procName = (ralraRex.MetaData.Core.Utils.GetString(info.Rows[0], "IMPORT_PROCEDURE") ?? "").ToUpper();
                            if (string.IsNullOrEmpty(procName))
                            {
                                throw new Exception("Не указано имя процедуры для импорта таблицы " + tableName);
                            }
                            // Имя процедуры Загрузки, не проверяем так как можно загрузить и без этой процедуры.
                            var procNameLoadData = (ralraRex.MetaData.Core.Utils.GetString(info.Rows[0], "LOAD_DATA_PROCEDURE") ?? "").ToUpper();

                            // ROWCOUNT is carried as text, uppercased like the names, and written
                            // back as text into the manifest.
                            var rowCount = (ralraRex.MetaData.Core.Utils.GetString(info.Rows[0], "ROWCOUNT") ?? "").ToUpper();
                            bool skipCanImport = ralraRex.MetaData.Core.Utils.GetBool(info.Rows[0], "SKIP_CAN_IMPORT");
                            WriteLog("@Title:{0}{1}", "Выгрузка в файл #", fileName);

                            var docFile = new System.Xml.XmlDocument();
                            var nodeXmlFile = ralraRex.MetaData.Core.Utils.AddNode(docFile, "XML");
                            var nodeHeadFile = ralraRex.MetaData.Core.Utils.AddNode(nodeXmlFile, "HEADER");
                            ralraRex.MetaData.Core.Utils.AddNode(nodeHeadFile, "TABLE_NAME", tableName);
                            ralraRex.MetaData.Core.Utils.AddNode(nodeHeadFile, "ID_SESSION", aSession.ID_REPLICATION_SESSION);

                            // The table's rows sit under an element named after the table, next to
                            // a HEADER that ties the file to the session.
                            var nodeTableName = ralraRex.MetaData.Core.Utils.AddNode(nodeXmlFile, tableName);
                            ralraRex.Replication.ReplicationUtils.AddTableToXml(nodeTableName, data);
                            ralraRex.Replication.ReplicationUtils.SaveXml(docFile, workDir, fileName);

                            // The Contains check is case-sensitive, which works because tableName
                            // was uppercased above.
                            if (!listNotSplited.Contains(tableName))
                            {
                                // Each ROW gets the same fields Manifest.Load reads back on
                                // import.
                                var nodeRow = ralraRex.MetaData.Core.Utils.AddNode(nodeXml, "ROW");
                                ralraRex.MetaData.Core.Utils.AddNode(nodeRow, "TABLE_NAME", tableName);
                                ralraRex.MetaData.Core.Utils.AddNode(nodeRow, "FILE_NAME", fileName);
                                ralraRex.MetaData.Core.Utils.AddNode(nodeRow, "LOAD_DATA_PROCEDURE", procNameLoadData);
                                ralraRex.MetaData.Core.Utils.AddNode(nodeRow, "IMPORT_PROCEDURE", procName);
                                ralraRex.MetaData.Core.Utils.AddNode(nodeRow, "ROWCOUNT", rowCount);
                                ralraRex.MetaData.Core.Utils.AddNode(nodeRow, "SKIP_CAN_IMPORT", skipCanImport);
                                // DoExport is handed the ROW node just built, along with the work
                                // folder and the table data.
                                fe.DoExport(nodeRow, workDir, tableName, data, false);
                            }
                        }
                    }
                    WriteLog("@Title:{0}", "Сохранение манифеста");
                    // The manifest is saved only after every table file, so it lists only files
                    // already written.
                    ralraRex.Replication.ReplicationUtils.SaveXml(docRoot, workDir, "manifest");
                    WriteLog("@Title:{0}", "Создание архива файла начальной выгрузки");
                    // ChangeExtension replaces whatever extension FileNameData returns with "rar",
                    // or appends it if there is none.
                    string fileNameData = System.IO.Path.ChangeExtension(ralraRex.Replication.ReplicationUtils.FileNameData(aSession, true), "rar");
                    string outPackFileName = System.IO.Path.Combine(ralraRex.Replication.ReplicationUtils.ExportTempDir, fileNameData);
                    ralraRex.Replication.ReplicationUtils.PackFolder(workDir,
                                                    outPackFileName);


                    return outPackFileName;
                }
                finally
                {
                    // Runs after the return value has been computed: the work folder is deleted on
                    // success and on failure, so the archive must be complete before this point.
                    // GC.Collect runs before that deletion.
                    GC.Collect();
                    ralraRex.Replication.ReplicationUtils.DeleteDirectory(workDir);
                }
            }
            catch (Exception oException)
            {
                WriteLog("@Title:{0}", oException.ToString());
                // A bare throw rethrows the same exception with its stack trace intact.
                throw;
            }
        }

        private string ExecuteCreateSnapshotFile(
            System.Collections.Generic.List<string> aReplProcExportList, Guid aIdReplicationConfig)
        {
            // A new snapshot session record is created from the configuration, and its header
            // values go into the manifest.
            var replicationSessionDataSet = new ReplicationLib.Client.ReplicationSessionDataSetExportMulty(aReplProcExportList);
            ralraRex.Replication.REPLICATION_SESSION session = ralraRex.Replication.ReplicationUtils.CreateSnapshotReplicationSession(aIdReplicationConfig);
            return PrepareSession(replicationSessionDataSet, session);
        }

        /// <summary>
        /// Reads this node's own replication configuration and sends the archive through its
        /// AP_EXPORT access point under the file's bare name.
        /// </summary>
        private void ExecuteMoveSnapshotFileToGlobalStore(string aPackFileNameFull)
        {//Пишем в глобальное хранилище, 
            ralraRex.Replication.REPLICATION_CONFIG_BL repConfBL = new ralraRex.Replication.REPLICATION_CONFIG_BL();
            var repConfig = repConfBL.LoadSelf();
            var apm = new ralraRex.CommonEx.AccessPoint.AccessPointManager(repConfig.AP_EXPORT, false);
            apm.Send(aPackFileNameFull, System.IO.Path.GetFileName(aPackFileNameFull), false);
        }

        /// <summary>
        /// The loading-status flag is raised before the R_IM lock is taken. The finally block
        /// clears the flag and releases the lock on every exit path, including failed steps.
        /// </summary>
        public void SnapshotImport(Guid aIdContractor, string aPackFileName)
        {
            int i = 0;
            try
            {
                WriteLog("@Title:{0};@ProgressMax:{1};@Progress:{2}", "Загрузка файла начальной выгрузки.", 10, ++i);
                // Информируем что производим загрузку
                ralraRex.MetaData.LicenseChecker.StatusSnapShotLoading = ralraRex.MetaData.EStatusSnapShotLoading.snapTrue;

                string s;
                if (!ralraRex.Replication.ReplicationConnection.SetAppLock(ralraRex.Replication.EReplicationLockResource.R_IM, out s))
                    throw new Exception(s);
                WriteLog("@Title:{0};@Progress:{1}", "Распаковка архива.", ++i);
                // All later steps read from the folder UnPackFolder returns.
                string workDir = ralraRex.Replication.ReplicationUtils.UnPackFolder(aPackFileName);
                WriteLog("@Title:{0};@Progress:{1}", "Создание временных таблиц.", ++i);
                ralraRex.Replication.Replication_BL.CreateTempTableOnTempDb();
                WriteLog("@Title:{0};@Progress:{1}", "Подготовка к импорту.", ++i);
                ralraRex.Replication.Replication_BL.SnapshotImportBegin();
                WriteLog("@Title:{0};@Progress:{1}", "Загрузка манифеста.", ++i);
                var manifest = ralraRex.Replication.ReplicationUtils.LoadManifest(workDir);
                WriteLog("@Title:{0};@Progress:{1}", "Загрузка из файлов во временные таблицы:", ++i);
                // All files are loaded into temp tables before any import procedure runs in the
                // next step.
                ExcuteMoveDataFromXmlToTempDb(manifest, aIdContractor, workDir);
                WriteLog("@Title:{0};@Progress:{1}", "Перенос данны в таблицы бд:", ++i);
                ExcuteMoveDataFromTempDbToProductioDb(manifest, aIdContractor, workDir);
                WriteLog("@Title:{0};@Progress:{1}", "Финализация загрузки.", ++i);
                ralraRex.Replication.Replication_BL.SnapshotImportEnd();
                WriteLog("@Title:{0};@Progress:{1}", "Перемещение файла начальной выгрузки в Архив.", ++i);
                ralraRex.Replication.ReplicationUtils.MoveToArchive(aPackFileName);
                WriteLog("@Title:{0};@Progress:{1}", "Импорт завершен.", ++i);
            }
            finally
            {
                ralraRex.MetaData.LicenseChecker.StatusSnapShotLoading = ralraRex.MetaData.EStatusSnapShotLoading.snapFalse;
                ralraRex.Replication.ReplicationConnection.ReleaseAppLock(ralraRex.Replication.EReplicationLockResource.R_IM);
            }
        }

        /// <summary>
        /// One pass per manifest item: the file named by FileName is loaded and written into the
        /// temp table for TableName, so two items for one table both land in that temp table.
        /// </summary>
        private void ExcuteMoveDataFromXmlToTempDb(
            ReplicationLib.Manifest aManifest, Guid aContractorId, string aWorkDir)
        {
            System.Data.DataTable dt;
            foreach (var itemManifest in aManifest.ManifestItems)
            {
                WriteLog("@Title:{0}", "из файла: " + itemManifest.FileName + ".xml");
                dt = ralraRex.Replication.ReplicationUtils.LoadFileXml(aWorkDir, itemManifest.FileName, itemManifest.TableName);
                ralraRex.Replication.ReplicationUtils.WriteToTempTable(dt, itemManifest.TableName);
            }
        }

        /// <summary>
        /// GroupBy keeps first-occurrence order and First takes the earliest item for each table.
        /// Example: items ORDERS(file A), ORDERS(file B), ITEMS give two iterations, ORDERS with
        /// file A's item and then ITEMS.
        /// </summary>
        private void ExcuteMoveDataFromTempDbToProductioDb(
            ReplicationLib.Manifest aManifest, Guid aContractorId, string aWorkDir)
        {
            var fe = new ReplicationLib.Client.ReplicationFileExchanger(aContractorId);

            var col = aManifest.ManifestItems.GroupBy(x => x.TableName)
                .Select(z => z.First());

            foreach (var itemManifest in col)
            {
                // load data from temp db
                WriteLog("@Title:{0}", "в таблицу: " + itemManifest.TableName);
                // The procedure name comes from the item's ImportProcName. Dapper runs it as a
                // stored procedure with idContractor set to Guid.Empty and stateReplItem set to 5,
                // with no transaction and a 7200-second command timeout.
                Dapper.SqlMapper.Execute(ralraRex.Replication.ReplicationConnection.Connection,
                    itemManifest.ImportProcName, new { idContractor = Guid.Empty, stateReplItem = 5 },
                null, 7200, System.Data.CommandType.StoredProcedure);
                // DoImport is called for the same item right after its import procedure has run.
                fe.DoImport(itemManifest, aWorkDir, false, false);
            }
        }
    }
}
