using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Dapper;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.Replication;
using ReplicationLib;
using ClassUtils = ReplicationLib.ClassUtils;
using ReplicationLib.ClassExtension;

namespace ReplicationTransportLib
{
    /// <summary>
    /// Загрузки/выгрузки с использованием классических соединений
    /// </summary>
    public  class TransportByClassic
    {
        /// <summary>
        /// Загрузки данных из глобального хранилища на локальное
        /// </summary>
        /// <param name="aRtpd"></param>
        public static void ImportRawData(ReplTransportProviderData aRtpd)
        {
            // Failures are contained per access point. Anything thrown for one mnemocode,
            // including by the AccessPointManager constructor or StartSession, reaches the catch
            // below and is logged, and the loop moves on to the next access point.
            ReplLog.Trace("TransportByClassic.ImportRawData(...)");
            ReplicationConfigManager.CreateSubdirectories(aRtpd.LocalStoreRawDataPath, aRtpd.ImportFromGlobalCodeList);
            ReplicationConfigManager.CreateSubdirectories(aRtpd.LocalStoreRawDataPath, aRtpd.MeNetworkGlobalCodeList);
            ReplLog.Trace("Перебор все точек доступа (ImportApMnemoCodeList).");
            foreach (var apMnemoCode in aRtpd.ImportApMnemoCodeList)
            {
                try
                {
                    ReplLog.Trace("Получение объекта AccessPointManager для точки доступа: {0}", apMnemoCode);
                    AccessPointManager apm = new AccessPointManager(apMnemoCode);
                    // Once the manager exists, this try/finally makes EndSession run even if
                    // StartSession or any import step throws. The exception then continues to the
                    // outer catch.
                    try
                    {
                        ReplLog.Trace("Начало сессии с точкой доступа:{0}", apMnemoCode);
                        apm.StartSession();
                        // dscStart times only the listing and filtering below. It becomes the
                        // start time of the file-list trace row written after the count is known.
                        var dscStart = DateTime.Now;
                        ReplLog.Trace("Начало получение списка файлов");
                        // The Select chain is deferred. New FileSession objects are built from the
                        // validated names each time importFileSessionLst is enumerated, and the
                        // two joins below enumerate it separately.
                        var importFileSessionLst = apm
                            .GetFilesValided("*.*")
                            .Select(fileName => new { fileName, fileSession = new FileSession(fileName) })
                            .Select(c => c.fileSession);
                        // importFileList is the single mutable list handed to all six steps below.
                        // Each step removes the files it selected, so the list shrinks as the
                        // steps run.
                        var importFileList = new List<FileSession>();
                        // With global codes in use, a file qualifies if its upper-cased sender
                        // code is in ImportFromGlobalCodeList or its upper-cased recipient code is
                        // in MeNetworkGlobalCodeList. A file meeting both conditions is added once
                        // by each AddRange. Without global codes, every listed file is taken.
                        if (aRtpd.IsGlobalCodesUsed)
                        {
                            // The join compares the upper-cased code with the list entries by
                            // exact string equality, so only upper-case entries can match. For
                            // example, sender "abc" becomes "ABC" and matches an entry "ABC" but
                            // not "Abc".
                            importFileList.AddRange(
                                //для center. Если глобальный код отправителя равен данным, указанным 
                                //в конфигурации центра,
                                from fs in importFileSessionLst
                                join gc in aRtpd.ImportFromGlobalCodeList on fs.GlobalCodeFrom.ToUpper() equals gc
                                select fs);
                            importFileList.AddRange(
                                //для всех.  Если глобальный код получателя совпадает с глобальным кодом нашей 
                                //локальной сети, то это сообщение для нас
                                from fs in importFileSessionLst
                                join gc in aRtpd.MeNetworkGlobalCodeList on fs.GlobalCodeTo.ToUpper() equals gc
                                select fs);
                        }
                        else
                        {
                            importFileList.AddRange(from fs in importFileSessionLst select fs);
                        }
                        ReplLog.Trace("importFileList.Count: {0}", importFileList.Count);
                        ReplLog.ToDb.TransportTrace(0, dscStart, DateTime.Now, null, "TransportByClassic.ImportRawData", "Classic", $"Получение списка файлов", $"importFileList.Count:{importFileList.Count.ToString()}");
                        // With an empty list no step runs, but the session is still opened and
                        // closed. The order of the steps matters because each removes what it
                        // selected: later steps, and the two Network steps last of all, see only
                        // the leftovers. The lists the steps return are not used here.
                        if (importFileList.Count > 0)
                        {
                            //обрабатываем перечень файлов
                            ImportRawDataDctForAll(importFileList, aRtpd, apm);
                            // Dct and Doc both require an empty GlobalCodeFromNetwork and a
                            // recipient equal to this node's code. Files that carry a network
                            // sender code therefore stay in the list for the Network steps.
                            ImportRawDataDct(importFileList, aRtpd, apm);
                            ImportRawDataDoc(importFileList, aRtpd, apm);
                            // Rests filters only by sender (ImportRestFromGlobalCodeList) and by
                            // model REST, with no recipient or network check. It therefore claims
                            // any REST file from those senders before the Network steps run.
                            ImportRawDataRests(importFileList, aRtpd, apm);
                            // On the center, the network steps take files whose
                            // GlobalCodeFromNetwork is in MeNetworkGlobalCodeList. Elsewhere they
                            // take files from the center addressed to a code in that list.
                            ImportRawDataDctNetwork(importFileList, aRtpd, apm);
                            ImportRawDataDocNetwork(importFileList, aRtpd, apm);
                        }
                    }
                    finally
                    {
                        ReplLog.Info(String.Format("Завершение сессии с точкой доступа:{0}", apMnemoCode));
                        apm.EndSession();
                    }
                }
                catch (Exception e)
                {
                    // The full exception text, including its stack trace, is logged. The loop then
                    // continues with the next access point.
                    ReplLog.Error(String.Format("TransportByClassic.ImportRawData: {0}", e));
                }
            }
        }
        /// <summary>
        /// //список файлов и является ли файл новым
        /// </summary>
        /// <param name="aFileSessionList"></param>
        /// <returns></returns>
        private static List<ReplFileSession8DownloadFilter> ReplFileSessionTransportToDoFilter(
            List<FileSession> aFileSessionList)
        {
            var ttte = new ClassUtils.ExportIEnumerableToTempTable<FileSession>(aFileSessionList);
            ttte.Execute();
            // The command is sent as CommandType.Text. A bare procedure name that is the whole
            // batch executes that procedure in SQL Server. Dapper buffers the rows (buffered =
            // true) and allows 600 seconds before timing out.
            var SQL = @"DBO.[REPL_FILE_SESSION_TRANSPORT_TODO_FILTER]";
            var connection = ReplicationConnection.Connection;
            var cfTodo = connection.Query<ReplFileSessionToDo>(SQL, null, null, true, 600,
                CommandType.Text);

            // This is an inner join on FileName. A file with no returned row drops out and is
            // neither downloaded nor deleted, while a file with two rows yields two entries and is
            // processed twice. For example, three files in and rows for only two of them give two
            // entries.
            var fileList = aFileSessionList.Join(cfTodo, v => v.FileName, f => f.FileName,
                (v, f) => new ReplFileSession8DownloadFilter(v, f)).ToList();
            return fileList;
        }

        /// <summary>
        /// список файлов и является ли файл новым для network
        /// </summary>
        /// <param name="aFileSessionList"></param>
        /// <returns></returns>
        private static List<ReplFileSession8DownloadFilter> ReplFileSessionTransportToDoFilterNetwork(
            List<FileSession> aFileSessionList)
        {
            // Same flow as ReplFileSessionTransportToDoFilter, but with the network temp-table
            // helper and the network procedure. Only the two Network import steps call it.
            var ttte = new ClassUtils.ExportIEnumerableToTempTableNetwork<FileSession>(aFileSessionList);
            ttte.Execute();
            var SQL = @"DBO.[REPL_FILE_SESSION_TRANSPORT_TODO_FILTER_NETWORK]";
            var connection = ReplicationConnection.Connection;
            var cfTodo = connection.Query<ReplFileSessionToDo>(SQL, null, null, true, 600,
                CommandType.Text);

            // Same inner join on FileName as the non-network variant: unmatched files drop out and
            // repeated rows repeat a file.
            var fileList =
                aFileSessionList.Join(cfTodo, v => v.FileName, f => f.FileName, (v, f) => new ReplFileSession8DownloadFilter(v, f)).ToList();
            return fileList;
        }

        /// <summary>
        /// выгрузка справочники из глобального хранилища
        /// DCT_FOR_ALL: глобальный код получателя – всегда только ALL 
        /// </summary>
        /// <param name="aImportFileList"></param>
        /// <param name="aRTPD"></param>
        /// <param name="aApm"></param>
        private static List<FileSession> ImportRawDataDctForAll(List<FileSession> aImportFileList, ReplTransportProviderData aRTPD, AccessPointManager aApm)
        {
            // Returns the files it selected, whether or not each was downloaded. The caller
            // ignores this list and relies on the removal from aImportFileList instead.
            ReplLog.Trace("TransportByClassic.ImportRawDataDctForAll");
            List<FileSession> importFileSessiontDctForAllList = new List<FileSession>();
            var logMessage = "";
            try
            {
                // Runs only on non-center nodes; on the center it returns an empty list and leaves
                // aImportFileList untouched. A file is selected only if it is IsOK and model DCT,
                // its sender equals the center's GLOBAL_CODE exactly (case-sensitive, unlike the
                // upper-cased joins elsewhere), and its recipient is "ALL" in any letter case,
                // such as "all".
                if (!ReplicationConfigManager.IsCenter)//форой - шлют справочники только центру
                {
                    //берем для себя файла, которые разосланны всем. 
                    importFileSessiontDctForAllList = (from fs in aImportFileList
                                                       where
                                                           (fs.IsOK &&
                                                           fs.Model == EReplicationModel.DCT &&
                                                           fs.GlobalCodeFrom == ReplicationConfigManager.Center.GLOBAL_CODE 
                                                           && fs.GlobalCodeTo.Equals("ALL", StringComparison.CurrentCultureIgnoreCase))
                                                       select fs).ToList();
                    ReplLog.Trace("importFileSessiontDctForAllList.Count: {0}", importFileSessiontDctForAllList.Count);
                    if (importFileSessiontDctForAllList.Count > 0)
                    {
                        //список файлов и является ли файл новым
                        var importFileSessionToDoListFilter = ReplFileSessionTransportToDoFilter(importFileSessiontDctForAllList);
                        ReplLog.Trace("importFileListPiece.ForEach");
                        // Each pair is handled on its own. An exception for one file is logged as
                        // a transport error under that file's name without extension, and the loop
                        // goes on to the next pair.
                        importFileSessionToDoListFilter.ForEach(fs =>
                        {
                            var dscStart = DateTime.Now;
                            try
                            {
                                if (fs.Filtered.ToDoWithGStore.Contains("DOWNLOAD", StringComparison.CurrentCultureIgnoreCase) &&
                                            !aRTPD.ExistsFileOnRawDataOrImport(fs.FileSession.GlobalCodeFrom, fs.FileSession.FileName))
                                {
                                    //Download:Загрузка и сохранение файла
                                    var fullName = Path.Combine(
                                        aRTPD.LocalStoreRawDataPath,
                                        fs.FileSession.GlobalCodeFrom,
                                        fs.FileSession.FileName);
                                    // The file is saved under its sender's folder. For example,
                                    // raw path R, sender C and file F combine to R/C/F with the
                                    // platform separator.
                                    ReplLog.Trace(
                                        $"apm.Receive('{fs.FileSession.FileName}', '{fullName}'");
                                    aApm.Receive(
                                        fs.FileSession.FileName,
                                        fullName, false);
                                }
                                // GSTORE_DEL is checked independently of DOWNLOAD, so the remote
                                // copy is deleted even when the receive was skipped because a
                                // local copy exists. If Receive throws, the delete for that file
                                // is not attempted.
                                if (fs.Filtered.ToDoWithGStore.Contains("GSTORE_DEL", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    // Gstore_Del: Удаление файла с глобального хранилища
                                    ReplLog.Trace("apm.Delete('{0}')", fs.FileSession.FileName);
                                    aApm.Delete(fs.FileSession.FileName);
                                }
                                ReplLog.ToDb.TransportTrace(0, dscStart, DateTime.Now, Path.GetFileNameWithoutExtension(fs.FileSession.FileName)
                                    , "TransportByClassic.ImportRawDataDctForAll", "Classic", "LOAD_GS2LS", "ToDoWithGStore:"+fs.Filtered.ToDoWithGStore);
                            }
                            catch (Exception e)
                            {
                                ReplLog.Error(@"Обработка списка (Copy) (DCT_FOR_ALL+IsCenter)");
                                ReplLog.Error(e.ToString());
                                ReplLog.ToDb.TransportError(0, dscStart, DateTime.Now, Path.GetFileNameWithoutExtension(fs.FileSession.FileName)
                                    , "TransportByClassic.ImportRawDataDctForAll", "Classic", "CATCH", e.ToString());
                            }
                        });
                        //удалим сообщения о копировании справочников для всех
                        ReplLog.Trace("importFileList.RemoveAll");
                        aImportFileList.RemoveAll(x => importFileSessiontDctForAllList.Contains(x));
                    }
                }
            }
            catch (Exception e)
            {
                ReplLog.Error($"В ImportRawDataDctForAll при выполнении действия с: {logMessage}  с точкой доступа: {aApm.AccessPoint.MNEMOCODE} произошла ошибка: {e.ToString()}");
            }

            return importFileSessiontDctForAllList;
        }

        /// <summary>
        /// загрузка справочников
        /// </summary>
        /// <param name="aImportFileList"></param>
        /// <param name="aRTPD"></param>
        /// <param name="aApm"></param>
        private static List<FileSession> ImportRawDataDct(List<FileSession> aImportFileList, ReplTransportProviderData aRTPD, AccessPointManager aApm)
        {
            ReplLog.Trace("TransportByClassic.ImportRawDataDct");
            List<FileSession> importFileSessiontDct = new List<FileSession>();
            var logMessage = "";
            // Selects DCT files from a sender in ImportFromGlobalCodeList addressed to this node,
            // with both codes compared upper-cased, and without a GlobalCodeFromNetwork; null and
            // empty both count as none.
            try
            {
                //фильтр по глобальному коду отпрaвителя и нашему глобальному коду
                importFileSessiontDct = (from fs in aImportFileList
                                         join gc in aRTPD.ImportFromGlobalCodeList on fs.GlobalCodeFrom.ToUpper() equals gc
                                         where fs.IsOK &&
                                         fs.Model == EReplicationModel.DCT &&
                                         fs.GlobalCodeTo.ToUpper() == ReplicationConfigManager.Me.GLOBAL_CODE.ToUpper() &&
                                         String.IsNullOrEmpty(fs.GlobalCodeFromNetwork)

                                         select fs).ToList();
                ReplLog.Trace("importFileSessiontDct.Count: {0}", importFileSessiontDct.Count);
                if (importFileSessiontDct.Count > 0)
                {
                    //список файлов и является ли файл новым
                    var importFileSessionToDoListFilter = ReplFileSessionTransportToDoFilter(importFileSessiontDct);
                    ReplLog.Trace("importFileListPiece.ForEach");
                    importFileSessionToDoListFilter.ForEach(fs =>
                    {
                        var dscStart = DateTime.Now;
                        try
                        {
                            //Download:Загрузка и сохранение файла
                            var fullName = Path.Combine(
                                aRTPD.LocalStoreRawDataPath,
                                fs.FileSession.GlobalCodeFrom,
                                fs.FileSession.FileName);
                            // Here the receive is not guarded by ExistsFileOnRawDataOrImport,
                            // unlike the ALL and rests steps. Any file marked DOWNLOAD is
                            // requested even if a copy already exists under the sender's folder.
                            if (fs.Filtered.ToDoWithGStore.Contains("DOWNLOAD", StringComparison.CurrentCultureIgnoreCase))
                            {
                                ReplLog.Trace("apm.Receive('{0}', '{1})'", fs.FileSession.FileName, fullName);
                                aApm.Receive(
                                    fs.FileSession.FileName,
                                    fullName, false);
                            }
                            // The remote delete depends only on the GSTORE_DEL mark, not on
                            // whether a download was requested, but it is skipped if Receive
                            // threw.
                            if (fs.Filtered.ToDoWithGStore.Contains("GSTORE_DEL", StringComparison.CurrentCultureIgnoreCase))
                            {
                                // Gstore_Del: Удаление файла с глобального хранилища
                                ReplLog.Trace("apm.Delete('{0}')", fs.FileSession.FileName);
                                aApm.Delete(fs.FileSession.FileName);
                            }
                            ReplLog.ToDb.TransportTrace(0, dscStart, DateTime.Now, Path.GetFileNameWithoutExtension(fs.FileSession.FileName)
                                    , "TransportByClassic.ImportRawDataDct", "Classic", "LOAD_GS2LS", "ToDoWithGStore:" + fs.Filtered.ToDoWithGStore);
                        }
                        catch (Exception e)
                        {
                            ReplLog.Error(@"Загрузка DCT");
                            ReplLog.Error(e.ToString());
                            ReplLog.ToDb.TransportError(0, dscStart, DateTime.Now, Path.GetFileNameWithoutExtension(fs.FileSession.FileName)
                                , "TransportByClassic.ImportRawDataDct", "Classic", "CATCH", e.ToString());
                        }
                    });
                    //удалим сообщения о копировании справочников для всех
                    ReplLog.Trace("importFileList.RemoveAll");
                    aImportFileList.RemoveAll(x => importFileSessiontDct.Contains(x));
                }
            }
            catch (Exception e)
            {
                ReplLog.Error($"В ImportRawDataDctForAll при выполнении действия с: {logMessage}  с точкой доступа: {aApm.AccessPoint.MNEMOCODE} произошла ошибка: {e.ToString()}");
            }

            return importFileSessiontDct;
        }

        /// <summary>
        ///  загрузка документов
        /// </summary>
        /// <param name="aImportFileList"></param>
        /// <param name="aRTPD"></param>
        /// <param name="aApm"></param>
        private static List<FileSession> ImportRawDataDoc(List<FileSession> aImportFileList, ReplTransportProviderData aRTPD, AccessPointManager aApm)
        {
            ReplLog.Trace("TransportByClassic.ImportRawDataDoc");
            List<FileSession> importFileSessiontDoc = new List<FileSession>();
            var logMessage = "";
            // Same rules as ImportRawDataDct but for model DOC: sender in
            // ImportFromGlobalCodeList, recipient equal to this node, and no network sender code.
            try
            {
                //документы с глобального хранилища
                importFileSessiontDoc = (from fs in aImportFileList
                                         join gc in aRTPD.ImportFromGlobalCodeList on fs.GlobalCodeFrom.ToUpper() equals gc
                                         where fs.IsOK &&
                                         fs.Model == EReplicationModel.DOC &&
                                         fs.GlobalCodeTo.ToUpper() == ReplicationConfigManager.Me.GLOBAL_CODE.ToUpper() &&
                                          String.IsNullOrEmpty(fs.GlobalCodeFromNetwork)
                                         select fs).ToList();
                ReplLog.Trace("importFileSessiontDoc.Count: {0}", importFileSessiontDoc.Count);
                if (importFileSessiontDoc.Count > 0)
                {
                    var importFileSessionToDoListFilter = ReplFileSessionTransportToDoFilter(importFileSessiontDoc);
                    ReplLog.Trace("importFileSessionToDoList.ForEach");
                    importFileSessionToDoListFilter.ForEach(fs =>
                    {
                        var dscStart = DateTime.Now;
                        try
                        {
                            // The target path is built for every pair, even those only marked for
                            // remote deletion.
                            var fullName = Path.Combine(aRTPD.LocalStoreRawDataPath,
                                fs.FileSession.GlobalCodeFrom,
                                fs.FileSession.FileName);
                            // As in ImportRawDataDct, there is no local-existence check before the
                            // receive.
                            if (fs.Filtered.ToDoWithGStore.Contains("DOWNLOAD", StringComparison.CurrentCultureIgnoreCase))
                            {
                                //Download:Загрузка и сохранение файла
                                ReplLog.Trace("apm.Receive('{0}', '{1})'", fs.FileSession.FileName, fullName);
                                aApm.Receive(fs.FileSession.FileName
                                    , fullName, false);
                            }
                            if (fs.Filtered.ToDoWithGStore.Contains("GSTORE_DEL", StringComparison.CurrentCultureIgnoreCase))
                            {
                                // Gstore_Del: Удаление файла с глобального хранилища
                                ReplLog.Trace("apm.Delete('{0}')", fs.FileSession.FileName);
                                aApm.Delete(fs.FileSession.FileName);
                            }
                            ReplLog.ToDb.TransportTrace(0, dscStart, DateTime.Now, Path.GetFileNameWithoutExtension(fs.FileSession.FileName)
                                , "TransportByClassic.ImportRawDataDoc", "Classic", "LOAD_GS2LS", "ToDoWithGStore:" + fs.Filtered.ToDoWithGStore);
                        }
                        catch (Exception e)
                        {
                            ReplLog.Error(@"Загрузка DOC (TransportByClassic.ImportRawDataDoc)");
                            ReplLog.Error(e.ToString());
                            ReplLog.ToDb.TransportError(0, dscStart, DateTime.Now, Path.GetFileNameWithoutExtension(fs.FileSession.FileName)
                                , "TransportByClassic.ImportRawDataDoc", "Classic", "CATCH", e.ToString());
                        }
                    });
                    //удалим сообщения о копировании справочников для всех
                    ReplLog.Trace("importFileList.RemoveAll");
                    // The full selection leaves the shared list here, so Rests and the Network
                    // steps never see these DOC files.
                    aImportFileList.RemoveAll(x => importFileSessiontDoc.Contains(x));
                }
            }
            catch (Exception e)
            {
                ReplLog.Error($"В ImportRawDataDctForAll при выполнении действия с: {logMessage}  с точкой доступа: {aApm.AccessPoint.MNEMOCODE} произошла ошибка: {e.ToString()}");
            }

            return importFileSessiontDoc
                ;
        }

        /// <summary>
        ///  загрузка остатков
        /// </summary>
        /// <param name="aImportFileList"></param>
        /// <param name="aRTPD"></param>
        /// <param name="aApm"></param>
        private static List<FileSession> ImportRawDataRests(List<FileSession> aImportFileList, ReplTransportProviderData aRTPD, AccessPointManager aApm)
        {
            ReplLog.Trace("TransportByClassic.ImportRawDataRests");
            List<FileSession> importFileSessiontRests = new List<FileSession>();
            var logMessage = "";
            // Rest files use their own sender list, ImportRestFromGlobalCodeList, which is
            // separate from ImportFromGlobalCodeList. Any recipient and any network code is
            // accepted as long as the file is IsOK and of model REST.
            try
            {
                //остатки с глобального хранилища
                importFileSessiontRests = (from fs in aImportFileList
                                           join gc in aRTPD.ImportRestFromGlobalCodeList on fs.GlobalCodeFrom.ToUpper() equals gc
                                           where fs.IsOK &&
                                           fs.Model == EReplicationModel.REST
                                           select fs).ToList();
                ReplLog.Trace("importFileSessiontRests.Count: {0}", importFileSessiontRests.Count);
                if (importFileSessiontRests.Count > 0)
                {
                    var importFileSessionToDoListFilter = ReplFileSessionTransportToDoFilter(importFileSessiontRests);
                    ReplLog.Trace("importFileListPiece.ForEach");
                    importFileSessionToDoListFilter.ForEach(fs =>
                    {
                        var dscStart = DateTime.Now;
                        try
                        {
                            // The receive is guarded by ExistsFileOnRawDataOrImport under the
                            // sender's code, as in the ALL step.
                            if (fs.Filtered.ToDoWithGStore.Contains("DOWNLOAD", StringComparison.CurrentCultureIgnoreCase) &&
                                !aRTPD.ExistsFileOnRawDataOrImport(fs.FileSession.GlobalCodeFrom, fs.FileSession.FileName))
                            {
                                //Download:Загрузка и сохранение файла
                                var fullName = Path.Combine(aRTPD.LocalStoreRawDataPath,
                                    fs.FileSession.GlobalCodeFrom,
                                    fs.FileSession.FileName);
                                ReplLog.Trace("apm.Receive('{0}', '{1}'", fs.FileSession.FileName, fullName);
                                aApm.Receive(fs.FileSession.FileName
                                    , fullName, false);
                            }
                            if (fs.Filtered.ToDoWithGStore.Contains("GSTORE_DEL", StringComparison.CurrentCultureIgnoreCase))
                            {
                                // Gstore_Del: Удаление файла с глобального хранилища
                                ReplLog.Trace("apm.Delete('{0}')", fs.FileSession.FileName);
                                aApm.Delete(fs.FileSession.FileName);
                            }
                            ReplLog.ToDb.TransportTrace(0, dscStart, DateTime.Now, Path.GetFileNameWithoutExtension(fs.FileSession.FileName)
                                , "TransportByClassic.ImportRawDataRests", "Classic", "LOAD_GS2LS", "ToDoWithGStore:" + fs.Filtered.ToDoWithGStore);
                        }
                        catch (Exception e)
                        {
                            ReplLog.Error(@"Загрузка RESTS");
                            ReplLog.Error(e.ToString());
                            ReplLog.ToDb.TransportError(0, dscStart, DateTime.Now, Path.GetFileNameWithoutExtension(fs.FileSession.FileName)
                                , "TransportByClassic.ImportRawDataRests", "Classic", "CATCH", e.ToString());
                        }
                    });
                    //удалим сообщения
                    ReplLog.Trace("importFileList.RemoveAll");
                    // Removal covers the whole selection, whatever each file's outcome.
                    aImportFileList.RemoveAll(x => importFileSessiontRests.Contains(x));
                }
            }
            catch (Exception e)
            {
                ReplLog.Error($"В ImportRawDataDctForAll при выполнении действия с: {logMessage}  с точкой доступа: {aApm.AccessPoint.MNEMOCODE} произошла ошибка: {e.ToString()}");
            }

            return importFileSessiontRests;
        }

        /// <summary>
        /// загрузка справочников для network 
        /// </summary>
        /// <param name="aImportFileList"></param>
        /// <param name="aRTPD"></param>
        /// <param name="aApm"></param>
        private static List<FileSession> ImportRawDataDctNetwork(List<FileSession> aImportFileList, ReplTransportProviderData aRTPD, AccessPointManager aApm)
        {
            ReplLog.Trace("TransportByClassic.ImportRawDataDctNetwork");
            List<FileSession> importFileSessiontDctNetwork = new List<FileSession>();
            var logMessage = "";
            try
            {
                // The branch depends on this node's role. On the center it takes files whose
                // network sender code is one of our network codes and that are addressed to the
                // center's own code. Elsewhere it takes files from the center (compared
                // upper-cased) addressed to one of our network codes.
                if (ReplicationConfigManager.IsCenter)
                {
                    //фильтр по локальной сети
                    importFileSessiontDctNetwork = (from fs in aImportFileList
                                                    join gc in aRTPD.MeNetworkGlobalCodeList on fs.GlobalCodeFromNetwork.ToUpper() equals gc
                                                    where fs.IsOK &&
                                                    fs.Model == EReplicationModel.DCT &&
                                                    fs.GlobalCodeTo.ToUpper() == ReplicationConfigManager.Me.GLOBAL_CODE.ToUpper()
                                                    select fs).ToList();
                }
                else
                {
                    //для отлаживания
                    //фильтр по локальной сети
                    importFileSessiontDctNetwork = (from fs in aImportFileList
                                                    join gc in aRTPD.MeNetworkGlobalCodeList on fs.GlobalCodeTo.ToUpper() equals gc
                                                    where fs.IsOK &&
                                                    fs.Model == EReplicationModel.DCT &&
                                                    fs.GlobalCodeFrom.ToUpper() == ReplicationConfigManager.Center.GLOBAL_CODE.ToUpper()
                                                    select fs).ToList();
                }

                ReplLog.Trace("importFileSessiontDctNetwork.Count: {0}", importFileSessiontDctNetwork.Count);
                if (importFileSessiontDctNetwork.Count > 0)
                {
                    var importFileSessionToDoListFilter = ReplFileSessionTransportToDoFilterNetwork(importFileSessiontDctNetwork);
                    ReplLog.Trace("importFileSessionToDoListNetwork.ForEach");
                    importFileSessionToDoListFilter.ForEach(fs =>
                    {
                        var dscStart = DateTime.Now;
                        try
                        {
                            // The folder depends on direction: a response (IsResponce true) is
                            // filed under its GlobalCodeFromNetwork, otherwise under its recipient
                            // code. For example, a non-response with recipient N and file F lands
                            // in R/N/F, and the existence check looks under N too.
                            var networkCode = fs.FileSession.IsResponce
                                ? fs.FileSession.GlobalCodeFromNetwork
                                : fs.FileSession.GlobalCodeTo;
                            var fullName = Path.Combine(aRTPD.LocalStoreRawDataPath,
                                networkCode,
                                fs.FileSession.FileName);
                            // The receive happens only when the file is marked DOWNLOAD and is not
                            // already present in raw data or import under that network code.
                            if (fs.Filtered.ToDoWithGStore.Contains("DOWNLOAD", StringComparison.CurrentCultureIgnoreCase) && //Download
                                !aRTPD.ExistsFileOnRawDataOrImport(networkCode, fs.FileSession.FileName)) //У сервера файла нет (в RawData и в Import)
                            {
                                //Загрузка и сохранение файла
                                ReplLog.Trace("apm.Receive('{0}', '{1})'", fs.FileSession.FileName, fullName);
                                aApm.Receive(fs.FileSession.FileName
                                    , fullName, false);
                            }
                            if (fs.Filtered.ToDoWithGStore.Contains("GSTORE_DEL", StringComparison.CurrentCultureIgnoreCase))
                            {
                                // Gstore_Del: Удаление файла с глобального хранилища
                                ReplLog.Trace("apm.Delete('{0}')", fs.FileSession.FileName);
                                aApm.Delete(fs.FileSession.FileName);
                            }
                            ReplLog.ToDb.TransportTrace(0, dscStart, DateTime.Now, Path.GetFileNameWithoutExtension(fs.FileSession.FileName)
                                , "TransportByClassic.ImportRawDataDctNetwork", "Classic", "LOAD_GS2LS", "ToDoWithGStore:" + fs.Filtered.ToDoWithGStore);
                        }
                        catch (Exception e)
                        {
                            ReplLog.Error(@"Загрузка DCT");
                            ReplLog.Error(e.ToString());
                            ReplLog.ToDb.TransportError(0, dscStart, DateTime.Now, Path.GetFileNameWithoutExtension(fs.FileSession.FileName)
                                , "TransportByClassic.ImportRawDataDctNetwork", "Classic", "CATCH", e.ToString());
                        }
                    });
                    //удалим сообщения о копировании справочников для всех
                    ReplLog.Trace("importFileList.RemoveAll");
                    // The selection is removed from the shared list regardless of per-file
                    // success.
                    aImportFileList.RemoveAll(x => importFileSessiontDctNetwork.Contains(x));
                }
            }
            catch (Exception e)
            {
                ReplLog.Error($"В ImportRawDataDctNetwork при выполнении действия с: {logMessage}  с точкой доступа: {aApm.AccessPoint.MNEMOCODE} произошла ошибка: {e.ToString()}");
            }

            return importFileSessiontDctNetwork;
        }

        /// <summary>
        /// загрузка документов для network 
        /// </summary>
        /// <param name="aImportFileList"></param>
        /// <param name="aRTPD"></param>
        /// <param name="aApm"></param>
        private static List<FileSession> ImportRawDataDocNetwork(List<FileSession> aImportFileList, ReplTransportProviderData aRTPD, AccessPointManager aApm)
        {
            ReplLog.Trace("TransportByClassic.ImportRawDataDocNetwork");
            List<FileSession> importFileSessiontDocNetwork = new List<FileSession>();
            var logMessage = "";
            try
            {
                if (ReplicationConfigManager.IsCenter)
                {
                    //фильтр по локальной сети
                    importFileSessiontDocNetwork = (from fs in aImportFileList
                                                    join gc in aRTPD.MeNetworkGlobalCodeList on fs.GlobalCodeFromNetwork.ToUpper() equals gc
                                                    where fs.IsOK &&
                                                    fs.Model == EReplicationModel.DOC &&
                                                    fs.GlobalCodeTo.ToUpper() == ReplicationConfigManager.Me.GLOBAL_CODE.ToUpper()
                                                    select fs).ToList();
                }
                else
                {
                    //для отлаживания
                    //фильтр по локальной сети
                    importFileSessiontDocNetwork = (from fs in aImportFileList
                                                    join gc in aRTPD.MeNetworkGlobalCodeList on fs.GlobalCodeTo.ToUpper() equals gc
                                                    where fs.IsOK &&
                                                    fs.Model == EReplicationModel.DOC &&
                                                    fs.GlobalCodeFrom.ToUpper() == ReplicationConfigManager.Center.GLOBAL_CODE.ToUpper()
                                                    select fs).ToList();
                }
                ReplLog.Trace("importFileSessiontDoc.Count: {0}", importFileSessiontDocNetwork.Count);
                if (importFileSessiontDocNetwork.Count > 0)
                {
                    var importFileSessionToDoListFilter = ReplFileSessionTransportToDoFilterNetwork(importFileSessiontDocNetwork);
                    ReplLog.Trace("importFileSessiontDocNetwork.ForEach");
                    importFileSessionToDoListFilter.ForEach(fs =>
                    {
                        var dscStart = DateTime.Now;
                        try
                        {
                            // Same rule as the DCT network step: responses are filed under
                            // GlobalCodeFromNetwork, others under GlobalCodeTo.
                            var networkCode = fs.FileSession.IsResponce
                                ? fs.FileSession.GlobalCodeFromNetwork
                                : fs.FileSession.GlobalCodeTo;
                            var fullName = Path.Combine(aRTPD.LocalStoreRawDataPath,
                                networkCode,
                                fs.FileSession.FileName);
                            if (fs.Filtered.ToDoWithGStore.Contains("DOWNLOAD", StringComparison.CurrentCultureIgnoreCase) && //Download
                                !aRTPD.ExistsFileOnRawDataOrImport(networkCode, fs.FileSession.FileName)) //У сервера файла нет (в RawData и в Import)
                            {
                                //Загрузка и сохранение файла
                                ReplLog.Trace("apm.Receive('{0}', '{1})'", fs.FileSession.FileName, fullName);
                                aApm.Receive(fs.FileSession.FileName
                                    , fullName, false);
                            }
                            if (fs.Filtered.ToDoWithGStore.Contains("GSTORE_DEL", StringComparison.CurrentCultureIgnoreCase))
                            {
                                // Gstore_Del: Удаление файла с глобального хранилища
                                ReplLog.Trace("apm.Delete('{0}')", fs.FileSession.FileName);
                                aApm.Delete(fs.FileSession.FileName);
                            }
                            // Trace and error rows here carry the name ImportRawDataDoc, the same
                            // label the non-network document step writes.
                            ReplLog.ToDb.TransportTrace(0, dscStart, DateTime.Now, Path.GetFileNameWithoutExtension(fs.FileSession.FileName)
                                , "TransportByClassic.ImportRawDataDoc", "Classic", "LOAD_GS2LS", "ToDoWithGStore:" + fs.Filtered.ToDoWithGStore);
                        }
                        catch (Exception e)
                        {
                            ReplLog.Error(@"Загрузка DOC (TransportByClassic.ImportRawDataDoc)");
                            ReplLog.Error(e.ToString());
                            ReplLog.ToDb.TransportError(0, dscStart, DateTime.Now, Path.GetFileNameWithoutExtension(fs.FileSession.FileName)
                                , "TransportByClassic.ImportRawDataDoc", "Classic", "CATCH", e.ToString());
                        }
                    });
                    //удалим сообщения о копировании справочников для всех
                    ReplLog.Trace("importFileList.RemoveAll");
                    // This is the last step, so whatever is still in the list afterwards is left
                    // alone for this session.
                    aImportFileList.RemoveAll(x => importFileSessiontDocNetwork.Contains(x));
                }
            }
            catch (Exception e)
            {
                ReplLog.Error($"В ImportRawDataDocNetwork при выполнении действия с: {logMessage}  с точкой доступа: {aApm.AccessPoint.MNEMOCODE} произошла ошибка: {e.ToString()}");
            }
            return importFileSessiontDocNetwork;
        }

        /// <summary>
        /// Выгрузка на глобальное хранилище
        /// </summary>
        /// <param name="rTPData"></param>
        public static void Export(ReplTransportProviderData rTPData)
        {
        }

        public static void Delete(ReplTransportProviderData aRTPData, List<ReplFileSession8FileInfo> aMustDelFileList)
        {
            // Deletion acts only on the center. On other nodes it returns without touching remote
            // storage or local files.
            if (!ReplicationConfigManager.IsCenter)
            {
                return;
            }
            // The target list starts with this node's own export access point. It then adds the
            // export access point of each classic network code for DCT and for DOC. Union and
            // Distinct drop repeated pairs by the pair type's equality, and grouping below absorbs
            // any pair that shares an access point with this node's own entry.
            var mustDelFile = new List<ReplPairGlobalCode8ApMnemoCode>{
                new ReplPairGlobalCode8ApMnemoCode(ReplicationConfigManager.Me.GLOBAL_CODE, ReplicationConfigManager.Me.AP_EXPORT)
                                                        };
            mustDelFile.AddRange(
                aRTPData.GetGlobalCode8ApExportMnemoCodeByClassicNetwork(EReplicationModel.DCT)
                .Union(
                aRTPData.GetGlobalCode8ApExportMnemoCodeByClassicNetwork(EReplicationModel.DOC))
                .Distinct()
                );
            // Grouping by AP_EXPORT opens one session per distinct export access point. For
            // example, pairs with access points X, X and Y give two sessions, one for X and one
            // for Y.
            foreach (var Apm in mustDelFile.GroupBy(x => x.AP_EXPORT))
            {
                string ap_export = Apm.Key;
                ReplLog.Info($"Удаление из глобального хранилища: {ap_export}");
                // The constructor runs outside the try, so if it throws, the exception leaves
                // Delete and the remaining access points are not processed.
                var apm = new AccessPointManager(ap_export);
                try
                {
                    apm.StartSession();
                    // The remote name is the file-name part of each local path. For example, a
                    // local path dir/F is looked up on the access point as F.
                    var delData = aMustDelFileList.Select(
                        l => new
                        {
                            remoteFileName = Path.GetFileName(l.FileInfo.FullName),
                            localFullFileName = l.FileInfo.FullName
                        }
                        ).ToList();
                    // Every file in aMustDelFileList is tried on every export access point. A
                    // failure for one file is logged as a transport error and the remaining files
                    // continue.
                    delData.ForEach(f =>
                    {
                        var dscStart = DateTime.Now;
                        try
                        {
                            ReplLog.Trace($"{f.remoteFileName}");
                            // The remote copy is deleted only if Exists reports it. The local file
                            // is deleted whether or not a remote copy was found, and because this
                            // runs inside each group, the local delete is attempted once per
                            // export access point.
                            if (apm.Exists(f.remoteFileName))
                            {
                                apm.Delete(f.remoteFileName);
                            }
                            ReplicationUtils.DeleteFile(f.localFullFileName);
                            // The trace row spans the remote check, the remote delete and the
                            // local delete for this file.
                            ReplLog.ToDb.TransportTrace(0, dscStart, DateTime.Now, Path.GetFileNameWithoutExtension(f.remoteFileName)
                                , "TransportByClassic.Delete", "Classic", "DEL_FROM_GS", null);
                        }
                        catch (Exception e)
                        {
                            ReplLog.Error("Возникла ошибка при удаление файла: {0}", f.remoteFileName);
                            ReplLog.Error(e.ToString());
                            ReplLog.ToDb.TransportError(0, dscStart, DateTime.Now, Path.GetFileNameWithoutExtension(f.remoteFileName)
                                , "TransportByClassic.Delete", "Classic", "CATCH", e.ToString());
                        }
                    });
                }
                catch (Exception e)
                {
                    // A failure in StartSession or in building delData is logged here, the finally
                    // still calls EndSession, and the next access point group follows.
                    ReplLog.Error(String.Format("TransportByClassic.Delete: {0}", e));
                }
                finally
                {
                    apm.EndSession();
                }
            }
        }
    }
}
