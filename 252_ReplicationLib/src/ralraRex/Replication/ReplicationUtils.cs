/*
 * Shared helpers for the file exchange. Progress lines go to Logger and Trace. Session packages
 * are assembled in per-session temp folders, zipped into files and unpacked again, and finished or
 * failed files are moved into dated archive folders or ERROR folders of the local store. Work
 * folders live under the system temp path in a Replication subfolder. Session file names come from
 * the replication model and the global codes of both contractors, which are looked up through
 * REPLICATION_CONFIG_BL. The only static state is the IsAddDateTimeToTog flag, which is true by
 * default.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using Ionic.Zip;
using ralraRex.MetaData.Core;
using ReplicationLib;
using ReplicationLib.ReplConfig;

namespace ralraRex.Replication
{
    /// <summary>
    /// Общие действия обмена: журнал хода (WriteLog), рабочие папки сессий, упаковка сессий
    /// (zip-архив в файле .rar), архив и папки ошибок локального хранилища.
    /// </summary>
    public static class ReplicationUtils
    {
        static ReplicationUtils()
        {
            // Time stamps are on by default; a caller that stamps its own lines switches them off.
            IsAddDateTimeToTog = true;
        }

        /// <summary>
        /// Добавлять ли дату и время к строке журнала (задачи сервера обновлений ставят свои).
        /// </summary>
        public static bool IsAddDateTimeToTog { get; set; }

        #region Журнал

        public static void WriteLog(string message)
        {
            // Only the Trace line gets the dd.MM.yyyy HH:mm:ss prefix; Logger always receives the
            // bare message.
            string text = IsAddDateTimeToTog ? string.Format("{0:dd.MM.yyyy HH:mm:ss} {1}", DateTime.Now, message) : message;
            Logger.Info(message);
            System.Diagnostics.Trace.WriteLine(text);
        }

        public static void WriteLog(string message, params object[] args)
        {
            // A message without args is passed on as it stands, so its braces need no escaping.
            // When args are given, literal braces must be doubled.
            WriteLog((args == null || args.Length == 0) ? message : string.Format(message, args));
        }

        #endregion

        #region Папки

        /// <summary>
        /// Папка временных файлов обмена (готовые пакеты сессий до отправки).
        /// </summary>
        public static string ExportTempDir
        {
            // The folder is created on each read if it is missing, so callers can write into it
            // straight away.
            get { return CreateDirectory(Path.Combine(Path.GetTempPath(), "Replication", "Export")); }
        }

        private static string WorkFolder(EReplWorkFolderDirection direction)
        {
            return Path.Combine(Path.GetTempPath(), "Replication", direction == EReplWorkFolderDirection.Export ? "ExportWork" : "ImportWork");
        }

        private static string WorkFolderUniqueName(EReplWorkFolderDirection direction, bool create)
        {
            // A fresh GUID in N form, 32 hex digits with no dashes, gives every call its own
            // folder, so separate sessions never share files.
            string dir = Path.Combine(WorkFolder(direction), Guid.NewGuid().ToString("N"));
            if (create)
                CreateDirectory(dir);
            return dir;
        }

        public static string WorkFolderExportUniqueName(bool create)
        {
            return WorkFolderUniqueName(EReplWorkFolderDirection.Export, create);
        }

        public static string WorkFolderImportUniqueName(bool create)
        {
            return WorkFolderUniqueName(EReplWorkFolderDirection.Import, create);
        }

        /// <summary>
        /// Удаляет рабочие папки загрузки, оставшиеся от прошлых загрузок.
        /// </summary>
        public static void DeleteWorkFolderImportUniqueName()
        {
            // Deletes the whole ImportWork folder, including the folders made by
            // PrepareWorkingFolder and WorkFolderImportUniqueName. If the folder is missing,
            // nothing happens.
            DeleteDirectory(WorkFolder(EReplWorkFolderDirection.Import));
        }

        /// <summary>
        /// Пустая рабочая папка для распаковки пакета fileName.
        /// </summary>
        public static string PrepareWorkingFolder(string fileName)
        {
            // The folder is named after the package without its extension, so a package x.rar
            // unpacks into ImportWork\x. Preparing the same package again reuses that folder and
            // empties it first.
            string dir = Path.Combine(WorkFolder(EReplWorkFolderDirection.Import), Path.GetFileNameWithoutExtension(fileName));
            if (Directory.Exists(dir))
                ClearDirectory(dir);
            return CreateDirectory(dir);
        }

        public static string CreateDirectory(string path)
        {
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            return path;
        }

        public static void ClearDirectory(string path)
        {
            // What ClearFolder removes is decided by Utils; this method only skips a folder that
            // does not exist.
            if (Directory.Exists(path))
                Utils.ClearFolder(path);
        }

        public static void DeleteDirectory(string path)
        {
            if (Directory.Exists(path))
                Directory.Delete(path, true);
        }

        public static void DeleteFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                // The read-only attribute is cleared first, because File.Delete throws
                // UnauthorizedAccessException on a read-only file.
                File.SetAttributes(fileName, FileAttributes.Normal);
                File.Delete(fileName);
            }
        }

        #endregion

        #region Архив и папки ошибок

        private static string ArchiveFolder(string folder)
        {
            // Creates Archive\yyyyMMdd for today's date if it is missing. Files archived on the
            // same day land together, and a file with the same name from that day is replaced.
            return CreateDirectory(Path.Combine(folder, "Archive", DateTime.Today.ToString("yyyyMMdd")));
        }

        /// <summary>
        /// Переносит файл в папку path; файл с тем же именем там заменяется.
        /// </summary>
        public static string SafeMoveToPath(string fileName, string path)
        {
            CreateDirectory(path);
            string target = Path.Combine(path, Path.GetFileName(fileName));
            // Moving a file onto itself would delete it in the next step. When both full paths are
            // equal, compared without regard to case, the method returns early.
            if (string.Equals(Path.GetFullPath(target), Path.GetFullPath(fileName), StringComparison.OrdinalIgnoreCase))
                return target;
            // File.Move does not overwrite, so any file already at the target is deleted first.
            DeleteFile(target);
            File.Move(fileName, target);
            return target;
        }

        /// <summary>
        /// Переносит файл в архив папки folder (подпапка Archive\ггггММдд).
        /// </summary>
        public static void MoveToArchive(string folder, string fileName)
        {
            if (File.Exists(fileName))
                SafeMoveToPath(fileName, ArchiveFolder(folder));
        }

        /// <summary>
        /// Переносит файл в архив той папки, где он лежит.
        /// </summary>
        public static void MoveToArchive(string fileName)
        {
            // Taking the full path resolves a bare file name against the current directory before
            // its folder is read.
            MoveToArchive(Path.GetDirectoryName(Path.GetFullPath(fileName)), fileName);
        }

        /// <summary>
        /// Загруженный пакет сессии уходит в архив локального хранилища загрузки.
        /// </summary>
        public static void SaveToArchive(string fileName)
        {
            // The archive goes under the root of the import store, not under the file's own
            // folder.
            MoveToArchive(ReplicationConfigManager.LocalStoreImportPath, fileName);
        }

        /// <summary>
        /// Копия файла в архив той папки, где он лежит (сам файл остаётся).
        /// </summary>
        public static void CopyToArchive_ForGardelia(string fileName)
        {
            if (!File.Exists(fileName))
                return;
            string target = Path.Combine(ArchiveFolder(Path.GetDirectoryName(Path.GetFullPath(fileName))), Path.GetFileName(fileName));
            // Overwriting is on, so a second copy made on the same day replaces the first.
            File.Copy(fileName, target, true);
        }

        public static void MoveToExportError(string fileName)
        {
            SafeMoveToPath(fileName, ReplicationConfigManager.LocalStoreExportErrorPath);
        }

        public static void MoveToImportError(string fileName)
        {
            SafeMoveToPath(fileName, Path.Combine(ReplicationConfigManager.LocalStoreImportPath, "ERROR"));
        }

        public static void MoveToMustDelError(string fileName)
        {
            SafeMoveToPath(fileName, Path.Combine(ReplicationConfigManager.LocalStoreExportMustDelPath, "ERROR"));
        }

        /// <summary>
        /// Команда удаления файла из глобального хранилища: пара файлов-меток .RAR и .CRC в
        /// папке MustDel локального хранилища выгрузки.
        /// </summary>
        public static void CreateCommand_MustDel(string fileName)
        {
            string folder = CreateDirectory(ReplicationConfigManager.LocalStoreExportMustDelPath);
            string name = Path.Combine(folder, Path.GetFileNameWithoutExtension(fileName));
            // Each marker is written only if it is absent, so repeating the command for the same
            // file keeps the existing pair. Both markers share the base name of fileName.
            if (!File.Exists(name + ".RAR")) { File.WriteAllText(name + ".RAR", "Удалить файл"); }
            if (!File.Exists(name + ".CRC")) { File.WriteAllText(name + ".CRC", "Удалить файл"); }
        }

        #endregion

        #region Пакеты сессий

        public static void PackFolder(string folder, string fileName)
        {
            // Any old file at fileName is removed before the new archive is written.
            DeleteFile(fileName);
            using (ZipFile zip = new ZipFile())
            {
                // AddDirectory puts the folder's contents at the archive root, and UnPackFolder
                // later extracts them straight into its target folder.
                zip.AddDirectory(folder);
                zip.Save(fileName);
            }
        }

        public static void UnPackFolder(string fileName, string folder)
        {
            CreateDirectory(folder);
            using (ZipFile zip = ZipFile.Read(fileName))
            {
                // Files with the same names already in folder are overwritten without a prompt.
                zip.ExtractAll(folder, ExtractExistingFileAction.OverwriteSilently);
            }
        }

        /// <summary>
        /// Распаковывает пакет в новую рабочую папку загрузки и возвращает её.
        /// </summary>
        public static string UnPackFolder(string fileName)
        {
            string folder = WorkFolderImportUniqueName(true);
            UnPackFolder(fileName, folder);
            return folder;
        }

        /// <summary>
        /// Текст файла fileName из пакета; null, если такого файла в пакете нет.
        /// </summary>
        public static string GetFileBodyFromArchive(string archiveFileName, string fileName)
        {
            using (ZipFile zip = ZipFile.Read(archiveFileName))
            {
                foreach (ZipEntry entry in zip.Entries)
                {
                    // Matching uses only the entry's file name, ignoring its folder inside the
                    // archive and letter case. The first match wins.
                    if (string.Equals(Path.GetFileName(entry.FileName), fileName, StringComparison.OrdinalIgnoreCase))
                    {
                        using (MemoryStream ms = new MemoryStream())
                        {
                            entry.Extract(ms);
                            // The stream is rewound after extraction; otherwise the reader would
                            // start at the end and return an empty string.
                            ms.Position = 0;
                            using (StreamReader reader = new StreamReader(ms))
                                return reader.ReadToEnd();
                        }
                    }
                }
            }
            return null;
        }

        public static void SaveXml(XmlDocument doc, string path, string fileName)
        {
            // The extension is forced to xml, so "data.rar" is saved as data.xml under path.
            fileName = Path.Combine(path, Path.ChangeExtension(fileName, "xml"));
            // With a null encoding, XmlTextWriter writes UTF-8 and leaves the encoding attribute
            // out of the XML declaration.
            using (XmlTextWriter writer = new XmlTextWriter(fileName, null))
            {
                writer.Formatting = Formatting.Indented;
                doc.Save(writer);
            }
        }

        public static void AddTableToXml(XmlNode root, DataTable table)
        {
            UtilsEx.AddTable(root, table);
        }

        public static Manifest LoadManifest(string workDir)
        {
            // The manifest is created with the Snapshot type and then filled from manifest.xml in
            // workDir.
            Manifest manifest = new Manifest(EReplicationType.Snapshot);
            manifest.Load(Path.Combine(workDir, "manifest.xml"));
            return manifest;
        }

        /// <summary>
        /// Строки таблицы tableName из файла выгрузки (узел с именем таблицы, строки ROW).
        /// </summary>
        public static DataTable LoadFileXml(string workDir, string fileName, string tableName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(workDir, Path.ChangeExtension(fileName, "xml")));
            DataTable table = new DataTable(tableName);
            // Selects every ROW under any element named tableName, at any depth. tableName goes
            // into the XPath unescaped, so it has to be a valid XML name.
            XmlNodeList rows = doc.SelectNodes(string.Format("//{0}/ROW", tableName));
            foreach (XmlNode row in rows)
            {
                // The first pass collects the union of field names from all rows as string
                // columns. A field present in only some rows still gets a column and stays DBNull
                // in the other rows.
                foreach (XmlNode field in row.ChildNodes)
                {
                    if (field.NodeType == XmlNodeType.Element && !table.Columns.Contains(field.Name))
                        table.Columns.Add(field.Name, typeof(string));
                }
            }
            foreach (XmlNode row in rows)
            {
                DataRow dataRow = table.NewRow();
                foreach (XmlNode field in row.ChildNodes)
                {
                    // Only element children count; text or comments between fields are skipped.
                    if (field.NodeType == XmlNodeType.Element)
                        dataRow[field.Name] = field.InnerText;
                }
                table.Rows.Add(dataRow);
            }
            return table;
        }

        /// <summary>
        /// Переносит строки во временную таблицу #tableName соединения репликации (её создаёт
        /// REPL_IMPORT_CREATE_TEMP_OBJECTS), столбцы - по именам.
        /// </summary>
        public static void WriteToTempTable(DataTable table, string tableName)
        {
            // Uses the shared replication connection, because a #temp table is visible only to the
            // session that created it.
            using (SqlBulkCopy bulk = new SqlBulkCopy(ReplicationConnection.Connection))
            {
                // The name is wrapped with a # inside brackets, so tableName X targets [#X].
                bulk.DestinationTableName = string.Format("[#{0}]", tableName);
                // Zero means no time-out, so large tables are never cut off partway.
                bulk.BulkCopyTimeout = 0;
                foreach (DataColumn column in table.Columns)
                    bulk.ColumnMappings.Add(column.ColumnName, column.ColumnName);
                bulk.WriteToServer(table);
            }
        }

        #endregion

        #region Сессии

        public static string ContractorFromGlobalCode(REPLICATION_SESSION session)
        {
            return GlobalCode(session.ID_CONTRACTOR_FROM_GLOBAL);
        }

        public static string ContractorToGlobalCode(REPLICATION_SESSION session)
        {
            return GlobalCode(session.ID_CONTRACTOR_TO_GLOBAL);
        }

        private static string GlobalCode(Guid contractorId)
        {
            // An empty id returns null without a database lookup; a contractor with no config also
            // gives null.
            if (contractorId == Guid.Empty)
                return null;
            REPLICATION_CONFIG config = new REPLICATION_CONFIG_BL().LoadByContractor(contractorId);
            return config == null ? null : config.GLOBAL_CODE;
        }

        /// <summary>
        /// Имя файла данных сессии: repl_/dct_/rests_ + код отправителя + код получателя (all для
        /// справочников для всех) + номер сессии; начальная выгрузка - с префиксом snapshot_.
        /// </summary>
        public static string FileNameData(REPLICATION_SESSION session, bool snapshot)
        {
            EReplicationModel model = session.REPLICATION_MODEL_RM;
            string prefix;
            switch (model)
            {
                case EReplicationModel.DCT:
                case EReplicationModel.DCT_FOR_ALL:
                    prefix = "dct";
                    break;
                case EReplicationModel.REST:
                    prefix = "rests";
                    break;
                default:
                    prefix = "repl";
                    break;
            }
            if (snapshot)
                prefix = "snapshot_" + prefix;
            // Reference data for everyone uses "all" as the recipient. For example, sender code
            // 001 and session 15 give dct_001_all_15.xml, and as a snapshot they give
            // snapshot_dct_001_all_15.xml.
            string to = model == EReplicationModel.DCT_FOR_ALL ? "all" : ContractorToGlobalCode(session);
            // string.Format turns a null code into an empty slot, so a missing sender code gives a
            // name like repl__002_3.xml.
            return string.Format("{0}_{1}_{2}_{3}.xml", prefix, ContractorFromGlobalCode(session), to, session.SESSION_NUMBER);
        }

        /// <summary>
        /// Сессия начальной выгрузки от этого узла узлу aIdReplicationConfig: справочная модель,
        /// без номера; в базе не хранится, по ней формируются манифест и имя файла.
        /// </summary>
        public static REPLICATION_SESSION CreateSnapshotReplicationSession(Guid aIdReplicationConfig)
        {
            REPLICATION_CONFIG_BL bl = new REPLICATION_CONFIG_BL();
            REPLICATION_CONFIG self = bl.LoadSelf();
            REPLICATION_CONFIG to = bl.Load(aIdReplicationConfig);
            REPLICATION_SESSION session = new REPLICATION_SESSION();
            // The ID and the creation time are new on every call; SESSION_NUMBER is left unset.
            session.ID_REPLICATION_SESSION = Guid.NewGuid();
            session.CREATED_DATE = DateTime.Now;
            // The direction is stored through ToSqlValue, while the state and the model are stored
            // as enum names.
            session.DIRECTION = EReplicationSessionDirection.Export.ToSqlValue();
            session.SESSION_STATE = EReplicationSessionState.NEW.ToString();
            session.REPLICATION_MODEL = EReplicationModel.DCT.ToString();
            // The results of LoadSelf and Load are dereferenced directly, so a config missing at
            // either end throws NullReferenceException on this line or the next.
            session.ID_CONTRACTOR_FROM_GLOBAL = self.ID_CONTRACTOR_GLOBAL;
            session.ID_CONTRACTOR_TO_GLOBAL = to.ID_CONTRACTOR_GLOBAL;
            session.ID_REPLICATION_CONFIG_TO = to.ID_REPLICATION_CONFIG;
            return session;
        }

        #endregion
    }
}
