/*
 * Moves replication session files between local folders, a database and two delivery channels: a
 * classic channel that goes through access points, and a Rabbit channel. Import runs four steps in
 * order. It pulls files into the raw-data folder, loads response files into the database and acts
 * on what the database returns, moves the raw files into the import folder, and finally archives
 * import files the database marks as not needed. Export builds one list from the export folder and
 * moves invalid files to an error folder. It then passes that list through five senders, and each
 * sender that selects files removes them from the list so later senders do not see them. Delete
 * runs only on the center and hands must-delete files to the classic channel; most stages catch
 * and log their own exceptions, and Export and Delete add an outer catch as well.
 */
using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Collections.Generic;
using Dapper;
using Newtonsoft.Json;
using ralraRex.CommonEx;
using ReplicationLib;
using ClassUtils = ReplicationLib.ClassUtils;
using ralraRex.Replication;

namespace ReplicationTransportLib
{
    /// <summary>
    /// Holds the argument object and the data object derived from it, plus a lazily created packet
    /// converter. The recipient lists, local store paths and global-code lists used by Import,
    /// Export and Delete are all read through mRtpd.
    /// </summary>
    public class ReplTransportProvider
    {
        /// <summary>
        /// Argument passed in or created by the constructor; it is used only to build mRtpd.
        /// </summary>
        private readonly ReplTransportProviderArg mRtpa;
        /// <summary>
        /// Source of the classic, classic-network and Rabbit recipient lists, the local store
        /// paths, the import, export and network global-code lists, and the recipient rows that the
        /// senders join against.
        /// </summary>
        private readonly ReplTransportProviderData mRtpd;
        /// <summary>
        /// Backing field for Rsf; it stays null until a Rabbit send first needs a packet.
        /// </summary>
        private ReplSessionFileToReplTransportPacket mRsf;

        private ReplSessionFileToReplTransportPacket Rsf
        {
            get
            {
                // Creates the converter on first read and reuses it afterwards, so an Export that
                // never reaches a Rabbit send never builds one; a value assigned through the
                // setter is kept.
                mRsf = mRsf ?? new ReplSessionFileToReplTransportPacket();
                return mRsf;
            }
            set { mRsf = value; }
        }

        public ReplTransportProvider()
        {
            // Passes null as the argument and then derives the data object the same way as the
            // other constructor; what a null argument means is decided inside
            // ReplTransportProviderArg.
            mRtpa = new ReplTransportProviderArg(null);
            mRtpd = new ReplTransportProviderData(new ReplTransportProviderDataArg(mRtpa));
        }

        public ReplTransportProvider(ReplTransportProviderArg aRtpa)
        {
            // Uses the given argument as it is; a null aRtpa is passed on to the data argument
            // without a check.
            mRtpa = aRtpa;
            mRtpd = new ReplTransportProviderData(new ReplTransportProviderDataArg(mRtpa));
        }

        internal void ReplicationTransportLog2ClearOld()
        {
            // Delegates clearing of old transport log rows to the database logger; no file or
            // folder is touched here.
            ReplLog.ToDb.TransportClear();
        }

        #region Классический
        /// <summary>
        /// True when at least one classic recipient is configured. It decides whether classic
        /// import, classic export sessions and the classic delete run at all.
        /// </summary>
        private bool IsExists_RcByClassic
        {
            get { return mRtpd.RcByClassic.Count > 0; }
        }

        /// <summary>
        /// True when at least one classic-network recipient is configured; import and delete treat
        /// it the same as plain classic, so either one triggers the classic calls.
        /// </summary>
        private bool IsExists_RcByClassicNetwork
        {
            get { return mRtpd.RcByClassicNetwork.Count > 0; }
        }

        #endregion

        #region Раббит
        /// <summary>
        /// True when at least one Rabbit recipient is configured; it gates Rabbit import, Rabbit
        /// initialisation in ExportPrepare and every Rabbit send.
        /// </summary>
        private bool IsExists_RcByRabbit
        {
            get { return mRtpd.RcByRabbit.Count > 0; }
        }

        #endregion

        #region Import
        /// <summary>
        /// Pulls incoming session files into the local raw-data folder from each configured
        /// channel. Classic and classic-network share one call. Each channel has its own try, so a
        /// failed classic download still lets the Rabbit download run, and the reverse.
        /// </summary>
        private void DownloadFileSessionToRawDataPath()
        {
            ReplLog.Trace("ReplTransportProvider.DownloadFileSessionToRawDataPath");

            try
            {
                if (IsExists_RcByClassic || IsExists_RcByClassicNetwork)
                {
                    TransportByClassic.ImportRawData(mRtpd);
                }
            }
            catch (Exception exception)
            {
                ReplLog.Error("Загрузка файлов из глобального хранилища в локальное хранилище сырых данных");
                ReplLog.Error(exception.ToString());
            }

            try
            {
                if (IsExists_RcByRabbit)
                {
                    TransportByRabbit.ImportRawData(mRtpd);
                }
            }
            catch (Exception exception)
            {
                ReplLog.Error("Загрузка файлов из Очереди раббит в локальное хранилище сырых данных");
                ReplLog.Error(exception.ToString());
            }
        }

        private void PreprocessingFileSessionOnRawDataPath()
        {
            ReplLog.Trace("ReplTransportProvider.PreprocessingFileSessionOnRawDataPath");

            try
            {
                // The union of import codes and network codes. Example: import A,B and network B,C
                // give A,B,C, so a code in both lists is processed once.
                var genpath = mRtpd.ImportFromGlobalCodeList.Union(mRtpd.MeNetworkGlobalCodeList).Distinct().ToList();
                // Creates the code subfolders before the loop, so a code that has received nothing
                // yet gets an empty folder; LoadRespXXXFromFileToDb also checks that the folder
                // exists.
                ReplicationConfigManager.CreateSubdirectories(mRtpd.LocalStoreRawDataPath, genpath);

                genpath.ForEach(x =>
                    {
                        string pathForFileSessionRawDataItem = Path.Combine(mRtpd.LocalStoreRawDataPath, x);
                        ReplLog.Trace("Обработка папки: {0}", pathForFileSessionRawDataItem);
                        // LoadRespXXXFromFileToDb catches its own errors, so a failure in one code
                        // folder does not stop the following folders.
                        LoadRespXXXFromFileToDb(pathForFileSessionRawDataItem);
                    });
            }
            catch (Exception exception)
            {
                ReplLog.Error("Предварительная обработка загруженных файлов сессий");
                ReplLog.Error(exception.ToString());
            }
        }

        /// <summary>
        /// Moves every top-level file from each raw-data code folder into the import code folder
        /// with the same name. This runs after preprocessing, so responses that preprocessing
        /// archived are already gone from raw-data.
        /// </summary>
        private void MoveFileSessionFromRawDataPathToImportPath()
        {
            ReplLog.Trace("ReplTransportProvider.MoveFileSessionFromRawDataPathToImportPath");

            try
            {
                // Same code set as in preprocessing, so every folder that preprocessing scanned is
                // also emptied here.
                var genpath = mRtpd.ImportFromGlobalCodeList.Union(mRtpd.MeNetworkGlobalCodeList).Distinct().ToList();
                ReplicationConfigManager.CreateSubdirectories(mRtpd.LocalStoreRawDataPath, genpath);
                // Both folder sets are created first, so the existence check below passes for
                // every code as long as creation succeeded.
                ReplicationConfigManager.CreateSubdirectories(mRtpd.LocalStoreImportPath, genpath);
                genpath.ForEach(x =>
                                    {
                                        string pathForFileSessionRawDataItem = Path.Combine(mRtpd.LocalStoreRawDataPath,x);
                                        string localImportPathItem = Path.Combine(mRtpd.LocalStoreImportPath,x);
                                        if ( Directory.Exists(pathForFileSessionRawDataItem) 
                                            && Directory.Exists(localImportPathItem) )
                                        {
                                            ReplLog.Trace("Копирования данных из RawData в Import: {0} -> {1} ",
                                                        pathForFileSessionRawDataItem, localImportPathItem);
                                            // Only the top level is listed; subfolders inside a
                                            // code folder stay in raw-data.
                                            string[] array = Directory.GetFiles(pathForFileSessionRawDataItem);

                                            array.ToList().ForEach(
                                                f =>
                                                    {
                                                        // Called once per file; an exception that escapes it
                                                        // ends the whole step in the outer catch, and the
                                                        // remaining files and codes wait for the next
                                                        // Import.
                                                        ReplicationUtils.SafeMoveToPath(f, localImportPathItem);
                                                    });
                                        }
                                    });

            }
            catch (Exception exception)
            {
                ReplLog.Error("Копирование уже предварительно обработанных файлов сессий из папки сырых данных в папку обработки ядром ");
                ReplLog.Error(exception.ToString());
            }
        }

        /// <summary>
        /// Archives import files that the database reports as not needed. Plain import codes go
        /// through one filter and network codes through the network variant, which calls a separate
        /// procedure. A code found in both lists is filtered twice, once by each procedure.
        /// </summary>
        private void PostprocessingFileSessionOnImportPath()
        {
            ReplLog.Trace("ReplTransportProvider.PostprocessingFileSessionOnImportPath");

            try
            {
                // Import-code folders are created and filtered first, then network-code folders;
                // an exception in the first loop skips the second loop as well, because both share
                // one try.
                ReplicationConfigManager.CreateSubdirectories(mRtpd.LocalStoreImportPath, mRtpd.ImportFromGlobalCodeList);
                mRtpd.ImportFromGlobalCodeList.ForEach(x =>
                                                       {
                                                           string pathForFileSessionRawDataItem = Path.Combine(mRtpd.LocalStoreImportPath, x);
                                                           ReplLog.Trace("Обработка папки: {0}", pathForFileSessionRawDataItem);
                                                           DeleteUnnecessaryFileSessionFromImportPath(pathForFileSessionRawDataItem);
                                                       });

                ReplicationConfigManager.CreateSubdirectories(mRtpd.LocalStoreImportPath, mRtpd.MeNetworkGlobalCodeList);
                mRtpd.MeNetworkGlobalCodeList.ForEach(x =>
                {
                    string pathForFileSessionRawDataItem = Path.Combine(mRtpd.LocalStoreImportPath, x);
                    ReplLog.Trace("Обработка папки: {0}", pathForFileSessionRawDataItem);
                    DeleteUnnecessaryFileSessionNetworkFromImportPath(pathForFileSessionRawDataItem);
                });
            }
            catch (Exception exception)
            {
                ReplLog.Error("Предварительная обработка загруженных файлов сессий");
                ReplLog.Error(exception.ToString());
            }
        }

        /// <summary>
        /// The order matters. Responses are loaded into the database while they are still in
        /// raw-data, only then are files moved to import, and the import filter runs last on what
        /// has arrived. Each step catches its own errors, so a failed download still lets files
        /// already in raw-data move on.
        /// </summary>
        public void Import()
        {
            ReplLog.Trace("ReplTransportProvider.Import");

            DownloadFileSessionToRawDataPath();
            PreprocessingFileSessionOnRawDataPath();
            MoveFileSessionFromRawDataPathToImportPath();
            PostprocessingFileSessionOnImportPath();
        } 
        #endregion

        #region Export
        /// <summary>
        /// Must run before GetFileListToExport, which lists the export folder and would throw if
        /// the folder were missing.
        /// </summary>
        private void ExportPrepare()
        {
            ReplLog.Trace("ReplTransportProvider.ExportPrepare");

            ReplLog.Trace("Получение папки локального хранилища (localStoreExportPath).");
            string localStoreExportPath = mRtpd.LocalStoreExportPath;
            ReplLog.Trace("localStoreExportPath: {0}", localStoreExportPath);
            if (!Directory.Exists(localStoreExportPath))
            {
                ReplLog.Trace(String.Format("Создание папок в локальном хранилище для Экспорта: {0}", localStoreExportPath));

                Directory.CreateDirectory(localStoreExportPath);
            }

            // Rabbit is initialised only when Rabbit recipients exist, and it is done here before
            // any of the Rabbit sends in the senders that follow.
            if (IsExists_RcByRabbit)
            {
                TransportByRabbit.Init();
            }
        }

        /// <summary>
        /// Lists files in the export folder matching *.RAR*, builds a FileSession from each bare
        /// file name and pairs the two. The pattern also matches names where text follows the
        /// extension, such as x.rar.bak.
        /// </summary>
        private List<ReplFileSession8FileInfo> GetFileListToExport()
        {
            ReplLog.Trace("ReplTransportProvider.GetFileListToExport");

            ReplLog.Trace("Получение списка файлов для экспорта.");
            List<ReplFileSession8FileInfo> exportFileList =
                (from fileInfo in new DirectoryInfo(mRtpd.LocalStoreExportPath).GetFiles("*.RAR*")
                 select new {fileInfo, fileSession = new FileSession(fileInfo.Name)}
                 into c
                 select new ReplFileSession8FileInfo(c.fileSession, c.fileInfo)).ToList();

            var locExportFileList = new List<ReplFileSession8FileInfo>();
            // With global codes in use, a file is kept only if its upper-cased GlobalCodeTo equals
            // an entry of ExportToGlobalCodeList. The entries are compared as stored, and a code
            // listed twice returns the file twice. Without global codes every listed file is kept.
            if (mRtpd.IsGlobalCodesUsed)
            {
                locExportFileList.AddRange(
                    from f in exportFileList
                    join gc in mRtpd.ExportToGlobalCodeList on f.FileSession.GlobalCodeTo.ToUpper() equals gc
                    select f);
            }
            else
            {
                locExportFileList.AddRange(
                    from f in exportFileList
                    select f);
            }
            ReplLog.Trace("locExportFileList: {0}", locExportFileList.Count);
            return locExportFileList;
        }
       
        /// <summary>
        /// Moves to the export error folder any file whose name did not parse (IsOK false) or that
        /// another node produced (GlobalCodeFrom differs). The list itself is not changed. Every
        /// later sender filters on these same two conditions, so these files are never sent from
        /// this list.
        /// </summary>
        private void NonValidedFilesMoveToExportError(List<ReplFileSession8FileInfo> exportFileList)
        {
            try
            {
                ReplLog.Trace("ReplTransportProvider.NonValidedFilesMoveToExportError");

                // An ordinal, case-sensitive comparison: a GlobalCodeFrom of a1 against an own
                // code of A1 counts as foreign, and the file is moved.
                var errorFileList = exportFileList
                    .Where(
                        f =>
                        (f.FileSession.IsOK == false)
                        || f.FileSession.GlobalCodeFrom != ReplicationConfigManager.Me.GLOBAL_CODE)
                    .ToList();
                ReplLog.Trace("errorFileList: {0}", errorFileList.Count);
                ReplLog.Trace("Перемещаем в папку ошибки файлы, которые не прошли валидацию (errorFileList)");
                errorFileList.ForEach(
                    item =>
                            {
                                // Each move has its own try, so one file that cannot be moved does
                                // not stop the rest.
                                try
                                {
                                    ReplicationUtils.MoveToExportError(item.FileInfo.FullName);
                                }
                                catch (Exception exception)
                                {
                                    ReplLog.Error("Перемещаем в папку ошибки файлы, которые не прошли валидацию: {0}",
                                                item.FileInfo.FullName);
                                    ReplLog.Error(exception.ToString());
                                }
                            });
            }
            catch (Exception exception)
            {
                ReplLog.Error("ReplTransportProvider.NonValidedFilesMoveToExportError");
                ReplLog.Error(exception.ToString());
            }
        }
        
        /// <summary>
        /// Runs only on the center when global codes are not used. It sends reference files
        /// addressed to ALL through the single AP_EXPORT access point and broadcasts them over
        /// Rabbit. It then deletes each file that every channel in use accepted; when the condition
        /// is false, nothing is sent and the list is unchanged.
        /// </summary>
        private void ExportDctForAllFileList(List<ReplFileSession8FileInfo> aExportFileList)
        {
            ReplLog.Trace("ReplTransportProvider.ExportDctForAllFileList");

            if (ReplicationConfigManager.IsCenter && mRtpd.IsGlobalCodesUsed == false)
            {
                ReplLog.Info("Отправка DCT_FOR_ALL, которые требуют особого порядка отправки (DCT_FOR_ALL из ЦО)");

                ReplLog.Trace("список файлов СПРАВОЧНИКИ ДЛЯ ВСЕХ (+ответки на справочники) (отправить по RABBIT_ALL & CLASSIC_ME");
                // Selects files that are valid, produced by this node, of model D2, and whose
                // GlobalCodeTo is ALL in any letter case.
                var exportDctForAllFileList = aExportFileList
                    .Where(
                        f =>
                        f.FileSession.IsOK == true
                        && f.FileSession.GlobalCodeFrom == ReplicationConfigManager.Me.GLOBAL_CODE
                        && f.FileSession.Model == EReplicationModel.D2
                        && f.FileSession.GlobalCodeTo.Equals("ALL", StringComparison.InvariantCultureIgnoreCase))
                    .ToList();
                ReplLog.Trace("exportDctForAllFileList: {0}", exportDctForAllFileList.Count);

                try
                {
                    // One access-point session covers all ALL files, and EndSession in finally
                    // closes it even when StartSession or something outside the per-file catch
                    // throws.
                    if (IsExists_RcByClassic && exportDctForAllFileList.Any())
                    {
                        ReplLog.Trace("Получение объекта AccessPointManager для точки доступа: {0}", ReplicationConfigManager.Me.AP_EXPORT);
                        ralraRex.CommonEx.AccessPoint.AccessPointManager apm =
                            new ralraRex.CommonEx.AccessPoint.AccessPointManager(ReplicationConfigManager.Me.AP_EXPORT);
                        try
                        {
                            ReplLog.Trace("Начало сессии с точкой доступа: {0}", ReplicationConfigManager.Me.AP_IMPORT);

                            apm.StartSession();
                            ReplLog.Trace("обработка списка (Delete & Send)");
                            exportDctForAllFileList.ForEach(
                                item =>
                                    {
                                        DateTime st = DateTime.Now;
                                        try
                                        {
                                            string fullName = item.FileInfo.FullName;
                                            string name = item.FileInfo.Name;
                                            ReplLog.Trace("apm.Send('{0}', '{1})'", fullName, name);
                                            apm.Send(fullName, name, false);
                                            // Counts the channels that accepted this file during
                                            // this call; the delete pass below compares it with
                                            // the number of channels used.
                                            ++item.TagCounter;
                                            ReplLog.ToDb.TransportTrace(0, st, DateTime.Now, Path.GetFileNameWithoutExtension(item.FileInfo.Name), "TransportByClassic.ExportDctForAll", "Classic", "SEND_LS2GS", null);
                                        }
                                        catch (Exception exception)
                                        {
                                            ReplLog.Error("Отправка DCT_FOR_ALL, которые требуют особого порядка отправки (DCT_FOR_ALL из ЦО)");
                                            ReplLog.Error("Обработка списка (Delete & Send)");
                                            ReplLog.Error(exception.ToString());
                                            ReplLog.ToDb.TransportError(0, st, DateTime.Now, Path.GetFileNameWithoutExtension(item.FileInfo.Name), "TransportByClassic.ExportDctForAll", "Classic", "CATCH", exception.ToString());
                                        }
                                    });
                        }
                        finally
                        {
                            ReplLog.Trace("Завершение сессии с точкой доступа:{0}", ReplicationConfigManager.Me.AP_IMPORT);
                            apm.EndSession();
                        }
                    }
                    ReplLog.Trace("exportDctForAllFromCenterFileList - Положить в All Exchange.");
                    if (IsExists_RcByRabbit && exportDctForAllFileList.Any())
                    {
                        exportDctForAllFileList.ForEach(
                            item =>
                                {
                                    DateTime st = DateTime.Now;
                                    try
                                    {
                                        ReplLog.Trace("Cчитать файл с диска и сформировать пакет {0}", item.ToString());
                                        // The file is turned into a packet, serialised with the
                                        // converter's JSON settings and compressed. It is then
                                        // broadcast with SendMessageAll, with no target code,
                                        // because the file is addressed to ALL.
                                        ReplTransportPacket packet = this.Rsf.CreateReplTransportPacket(item);
                                        string serializeObject = JsonConvert.SerializeObject(packet, this.Rsf.JsonSettings);
                                        byte[] zipData = Rsf.Zip(serializeObject);
                                        ReplLog.Trace("TransportByRabbit.SendMessageAll( zipData )");
                                        TransportByRabbit.SendMessageAll(zipData);
                                        ++item.TagCounter;
                                        ReplLog.ToDb.TransportTrace(0, st, DateTime.Now, Path.GetFileNameWithoutExtension(item.FileInfo.Name), "TransportByRabbit.ExportDctForAll", "Rabbit", "SEND_LS2GS", null);
                                    }
                                    catch (Exception exception)
                                    {
                                        ReplLog.Error("Отправка DCT_FOR_ALL, которые требуют особого порядка отправки (DCT_FOR_ALL из ЦО)");
                                        ReplLog.Error("exportDctForAllFromCenterFileList - Положить в All Exchange.");
                                        ReplLog.Error(exception.ToString());
                                        ReplLog.ToDb.TransportError(0, st, DateTime.Now, Path.GetFileNameWithoutExtension(item.FileInfo.Name), "TransportByRabbit.ExportDctForAll", "Rabbit", "CATCH", exception.ToString());
                                    }
                                });
                    }

                    // A channel is counted only when the list is non-empty, so an empty list
                    // leaves 0 and skips deletion. Example: classic and Rabbit recipients both
                    // present give 2. A file sent by classic but failing on Rabbit has gained only
                    // 1, so it stays in the export folder while the other files are archived and
                    // deleted.
                    var locNnumberOfRecipientTypes = 0;
                    if (IsExists_RcByClassic && exportDctForAllFileList.Any()) locNnumberOfRecipientTypes++;
                    if (IsExists_RcByRabbit && exportDctForAllFileList.Any()) locNnumberOfRecipientTypes++;

                    if (locNnumberOfRecipientTypes > 0)
                    {
                        ReplLog.Trace("Удалить из из локального хранилища EXPORT (exportDctForAllFileList)");
                        exportDctForAllFileList.ForEach(
                            item =>
                            {
                                try
                                {
                                    // Only files accepted by every channel in use are archived and
                                    // deleted; the rest stay on disk and are picked up again by
                                    // the next Export.
                                    if (item.TagCounter == locNnumberOfRecipientTypes)
                                    {
                                        // The archive copy is made before deletion; if it throws,
                                        // the delete is skipped and the file remains.
                                        ReplicationUtils.CopyToArchive_ForGardelia(item.FileInfo.FullName);
                                        ReplLog.Trace("Удалено из локального хранилища EXPORT: {0}", item.FileInfo.FullName);
                                        ReplicationUtils.DeleteFile(item.FileInfo.FullName);
                                    }
                                    else
                                    {
                                        ReplLog.Trace("НЕ удалено из локального хранилища EXPORT: {0}", item.FileInfo.FullName);
                                    }
                                }
                                catch (Exception exception)
                                {
                                    ReplLog.Error("При удалении из локального хралинища EXPORT, возникла ошибка:");
                                    ReplLog.Error(exception.ToString());
                                }
                            });
                    }
                }
                catch (Exception exception)
                {
                    ReplLog.Error("ReplTransportProvider.Export()\n{0}", exception.ToString());
                }

                ReplLog.Trace("Удалить (aExportFileList)");
                // The ALL files leave the shared list whether or not they were sent, so the
                // targeted senders later in this call do not handle them.
                aExportFileList.RemoveAll(x => exportDctForAllFileList.Contains(x));

            }
        }

        /// <summary>
        /// Sends reference files (model D2) that this node produced for a code in
        /// ExportToGlobalCodeList and that have no GlobalCodeFromNetwork. Classic recipients
        /// receive the file through their AP_EXPORT access point. Rabbit recipients receive a
        /// packet routed by GlobalCodeTo. After a successful send the file is deleted from the
        /// export folder.
        /// </summary>
        private void ExportDctFileList(List<ReplFileSession8FileInfo> aExportFileList)
        {
            ReplLog.Trace("ReplTransportProvider.ExportDctFileList");

            ReplLog.Trace(" список файлов СПРАВОЧНИКИ (+ответки на справочники) (RABBIT_TARGET & CLASSIC_ME)");
            var exportDctFileList = (from f in aExportFileList
                                     join gc in mRtpd.ExportToGlobalCodeList on f.FileSession.GlobalCodeTo.ToUpper() equals gc
                                     where f.FileSession.IsOK == true
                                           && f.FileSession.Model == EReplicationModel.D2
                                           && f.FileSession.GlobalCodeFrom == ReplicationConfigManager.Me.GLOBAL_CODE
                                           && String.IsNullOrEmpty(f.FileSession.GlobalCodeFromNetwork)
                                     select f)
                .ToList();
            ReplLog.Trace("exportDctFileList: {0}", exportDctFileList.Count);

            ReplLog.Trace("Отправка DCT");

            ReplLog.Trace("Отправка DCT через CLASSIC_ME");
            // Pairs each file with the classic D2 recipient rows by upper-cased global code on
            // both sides and orders the pairs by access point; a target with two rows gives two
            // pairs.
            var globalCode8ApMnemoCodeList = 
                exportDctFileList
                    .Join(mRtpd.GetGlobalCode8ApExportMnemoCodeByClassic(EReplicationModel.D2),
                            f => f.FileSession.GlobalCodeTo.ToUpper(),
                            r => r.GLOBAL_CODE.ToUpper(),
                            (f, r) => new { f, r }
                         )
                    .OrderBy(c => c.r.AP_EXPORT)
                    .Select(c => new { c.r.AP_EXPORT, c.r.GLOBAL_CODE, c.f })
                    .ToList();

            // Opens one session per distinct AP_EXPORT and sends all of that access point's files
            // inside it. Example: targets X and Y on access point P1 and Z on P2 give two
            // sessions, with two sends on P1 and one on P2. An exception from creating the manager
            // or from StartSession skips only that access point.
            foreach (var g in globalCode8ApMnemoCodeList.GroupBy(x => x.AP_EXPORT))
            {
                try
                {
                    ReplLog.Trace("точка доступа, куда надо положить файлы: {0}", g.Key);
                    String apMnemocode = g.Key;
                    ReplLog.Trace("Начало сессии с точкой доступа:{0}", apMnemocode);
                    ralraRex.CommonEx.AccessPoint.AccessPointManager apm = new ralraRex.CommonEx.AccessPoint.AccessPointManager(apMnemocode);
                    try
                    {
                        ReplLog.Trace("Начало сессии с точкой доступа:{0}", ReplicationConfigManager.Me.AP_REST);
                        apm.StartSession();
                        globalCode8ApMnemoCodeList
                            .Where(x => x.AP_EXPORT == apMnemocode)
                            .ToList().ForEach(item =>
                            {
                                DateTime st = DateTime.Now;
                                try
                                {
                                    String FullName = item.f.FileInfo.FullName;
                                    String Name = item.f.FileInfo.Name;
                                    ReplLog.Trace("apm.Send('{0}', '{1}')", FullName, Name);
                                    apm.Send(FullName, Name, false);
                                    // The archive copy and the delete run only after Send has
                                    // returned; if Send throws, the file stays in the export
                                    // folder for the next Export.
                                    ReplicationUtils.CopyToArchive_ForGardelia(FullName);
                                    ReplLog.Trace("ReplicationUtils.DeleteFile {0}", FullName);
                                    ReplicationUtils.DeleteFile(FullName);
                                    ReplLog.ToDb.TransportTrace(0, st, DateTime.Now, Path.GetFileNameWithoutExtension(item.f.FileInfo.Name), "TransportByClassic.ExportRest", "Classic", "SEND_LS2GS", null);
                                }
                                catch (Exception exception)
                                {
                                    ReplLog.Error("Отправка DCT");
                                    ReplLog.Error("точка доступа, куда надо положить файлы: {0}", g.Key);
                                    ReplLog.Error(exception.ToString());
                                    ReplLog.ToDb.TransportError(0, st, DateTime.Now, Path.GetFileNameWithoutExtension(item.f.FileInfo.Name), "TransportByClassic.ExportDct", "Classic", "CATCH", exception.ToString());
                                }
                            });
                    }
                    finally
                    {
                        apm.EndSession();
                    }
                }
                catch (Exception exception)
                {
                    ReplLog.Error("ReplTransportProvider.Export()\n{0}", exception.ToString());
                }
            }

            ReplLog.Info("Отправка DCT через RABBIT_TARGET");
            // Unlike the classic join, this one compares GlobalCodeTo and GLOBAL_CODE exactly as
            // stored, so a difference in letter case means no Rabbit send for that file.
            var exportDctFileList_ByRabbit =
                exportDctFileList
                .Join(mRtpd.GetGlobalCode8ApMnemoCodeByRabbit(EReplicationModel.D2),
                        f => f.FileSession.GlobalCodeTo,
                        r => r.GLOBAL_CODE,
                        (f, r) => f)
                .ToList();
            ReplLog.Trace("exportDctFileList_ByRabbit: {0}", exportDctFileList_ByRabbit.Count());

            exportDctFileList_ByRabbit.ForEach(item =>
                {
                    DateTime st = DateTime.Now;
                    try
                    {
                        String gc = item.FileSession.GlobalCodeTo;
                        ReplLog.Trace("считать файл с диска и сформировать пакет");
                        ReplTransportPacket packet = this.Rsf.CreateReplTransportPacket(item);
                        string serializeObject = JsonConvert.SerializeObject(packet, this.Rsf.JsonSettings);
                        byte[] zipData = Rsf.Zip(serializeObject);
                        ReplLog.Trace("отправить в RABBIT_TARGET");
                        // The target global code is passed with the packet for routing. The file
                        // is then deleted without the archive copy that the classic path makes.
                        TransportByRabbit.SendMessageTarget(gc, zipData);
                        ReplLog.Trace("ReplicationUtils.DeleteFile {0}", item.FileInfo.FullName);
                        ReplicationUtils.DeleteFile(item.FileInfo.FullName);
                        ReplLog.ToDb.TransportTrace(0, st, DateTime.Now, Path.GetFileNameWithoutExtension(item.FileInfo.Name), "TransportByClassic.ExportDct", "Rabbit", "SEND_LS2GS", null);
                    }
                    catch (Exception exception)
                    {
                        ReplLog.Error("Отправка DCT");
                        ReplLog.Error("Отправка DCT через RABBIT_TARGET");
                        ReplLog.Error(exception.ToString());
                        ReplLog.ToDb.TransportError(0, st, DateTime.Now, Path.GetFileNameWithoutExtension(item.FileInfo.Name), "TransportByClassic.ExportDct", "Rabbit", "CATCH", exception.ToString());
                    }

                });
            ReplLog.Trace("Удалить (aExportFileList)");
            // Every selected file leaves the shared list whether or not it was sent; unsent files
            // remain on disk for the next Export.
            aExportFileList.RemoveAll(x => exportDctFileList.Contains(x));
        }

        /// <summary>
        /// Follows the same flow as ExportDctFileList but for documents (model D1). It opens
        /// classic sessions per AP_EXPORT from the D1 recipient rows, then sends Rabbit packets
        /// routed by GlobalCodeTo. Each file is archived (classic only) and deleted after a
        /// successful send.
        /// </summary>
        private void ExportDocFileList(List<ReplFileSession8FileInfo> aExportFileList)
        {
            ReplLog.Trace("ReplTransportProvider.ExportDocFileList");

            ReplLog.Trace("список файлов ДОКУМЕНТЫ (+ответки на документы) (RABBIT_TARGET & CLASSIC_ITEM)");
            var exportDocFileList = (from f in aExportFileList
                                     join gc in mRtpd.ExportToGlobalCodeList on f.FileSession.GlobalCodeTo.ToUpper() equals gc
                                     where f.FileSession.IsOK == true
                                           && f.FileSession.Model == EReplicationModel.D1
                                           && f.FileSession.GlobalCodeFrom == ReplicationConfigManager.Me.GLOBAL_CODE
                                           && String.IsNullOrEmpty(f.FileSession.GlobalCodeFromNetwork)
                                     select f)
                .ToList();
            ReplLog.Trace("exportDocFileList: {0}", exportDocFileList.Count);

            ReplLog.Info("Отправка DOC");

            ReplLog.Trace("Отправка DOC через CLASSIC_ITEM");
            // Recipient rows are fetched for D1 here, so a target configured only for D2 receives
            // no documents through classic.
            var globalCode8ApMnemoCodeList =
                exportDocFileList
                    .Join(mRtpd.GetGlobalCode8ApExportMnemoCodeByClassic(EReplicationModel.D1),
                            f => f.FileSession.GlobalCodeTo.ToUpper(),
                            r => r.GLOBAL_CODE.ToUpper(),
                            (f, r) => new { f, r }
                         )
                    .OrderBy(c => c.r.AP_EXPORT)
                    .Select(c => new { c.r.AP_EXPORT, c.r.GLOBAL_CODE, c.f })
                    .ToList();
            foreach (var g in globalCode8ApMnemoCodeList.GroupBy(x => x.AP_EXPORT))
            {
                try
                {
                    String apMnemocode = g.Key;
                    ReplLog.Trace("Получение объекта AccessPointManager для точки доступа:{0}", apMnemocode);
                    ralraRex.CommonEx.AccessPoint.AccessPointManager apm = new ralraRex.CommonEx.AccessPoint.AccessPointManager(apMnemocode);
                    try
                    {
                        ReplLog.Trace("Начало сессии с точкой доступа:{0}", apMnemocode);
                        apm.StartSession();
                        // Re-filters the full pair list by the group key; this yields the same
                        // items as the group itself, in the access-point order set above.
                        globalCode8ApMnemoCodeList
                            .Where(x => x.AP_EXPORT == apMnemocode)
                            .ToList()
                            .ForEach(item =>
                                        {
                                            DateTime st = DateTime.Now;
                                            try
                                            {
                                                String FullName = item.f.FileInfo.FullName;
                                                String Name = item.f.FileInfo.Name;
                                                ReplLog.Trace("Отправка файла в глобальное хранилище: {0}", Name);
                                                apm.Send(FullName, Name, false);
                                                ReplicationUtils.CopyToArchive_ForGardelia(FullName);
                                                ReplLog.Trace("ReplicationUtils.DeleteFile {0}", FullName);
                                                ReplicationUtils.DeleteFile(FullName);
                                                ReplLog.ToDb.TransportTrace(0, st, DateTime.Now, Path.GetFileNameWithoutExtension(item.f.FileInfo.Name), "TransportByClassic.ExportDoc", "Classic", "SEND_LS2GS", null);
                                            }
                                            catch (Exception exception)
                                            {
                                                ReplLog.Error("Отправка DOC");
                                                ReplLog.Error("Отправка DOC через CLASSIC_ITEM");
                                                ReplLog.Error(exception.ToString());
                                                ReplLog.ToDb.TransportError(0, st, DateTime.Now, Path.GetFileNameWithoutExtension(item.f.FileInfo.Name), "TransportByClassic.ExportDoc", "Classic", "CATCH", exception.ToString());
                                            }
                                        });
                    }
                    finally
                    {
                        apm.EndSession();
                    }
                }
                catch (Exception exception)
                {
                    ReplLog.Error("ReplTransportProvider.Export()\n{0}", exception.ToString());
                }
            }

            ReplLog.Info("Отправка DOC через RABBIT_TARGET");
            // Joined as stored, without upper-casing, the same as the DCT Rabbit join.
            var exportDocFileList_ByRabbit = exportDocFileList
                .Join(mRtpd.GetGlobalCode8ApMnemoCodeByRabbit(EReplicationModel.D1),
                        f => f.FileSession.GlobalCodeTo,
                        r => r.GLOBAL_CODE,
                        (f, r) => f)
                .ToList();
            exportDocFileList_ByRabbit.ForEach(item =>
            {
                DateTime st = DateTime.Now;
                try
                {
                    String gc = item.FileSession.GlobalCodeTo;
                    ReplLog.Trace("Cчитать файл с диска и сформировать пакет {0} (routingKey:{1})", item.ToString(), gc);
                    ReplTransportPacket packet = this.Rsf.CreateReplTransportPacket(item);
                    string serializeObject = JsonConvert.SerializeObject(packet, this.Rsf.JsonSettings);
                    byte[] zipData = Rsf.Zip(serializeObject);
                    ReplLog.Trace("TransportByRabbit.SendMessageTarget( zipData )");
                    TransportByRabbit.SendMessageTarget(gc, zipData);
                    ReplLog.Trace("ReplicationUtils.DeleteFile( {0} )", item.FileInfo.FullName);
                    ReplicationUtils.DeleteFile(item.FileInfo.FullName);
                    ReplLog.ToDb.TransportTrace(0, st, DateTime.Now, Path.GetFileNameWithoutExtension(item.FileInfo.Name), "TransportByClassic.ExportDoc", "Rabbit", "SEND_LS2GS", null);
                }
                catch (Exception exception)
                {
                    ReplLog.Error("Отправка DOC");
                    ReplLog.Error("Отправка DOC через RABBIT_TARGET");
                    ReplLog.Error(exception.ToString());
                    ReplLog.ToDb.TransportError(0, st, DateTime.Now, Path.GetFileNameWithoutExtension(item.FileInfo.Name), "TransportByClassic.ExportDct", "Rabbit", "CATCH", exception.ToString());
                }

            });
            ReplLog.Trace("Удалить (aExportFileList)");
            aExportFileList.RemoveAll(x => exportDocFileList.Contains(x));
        }

        /// <summary>
        /// Handles rest files (model D4) from this node, and only when global codes are not used;
        /// otherwise it returns before selecting anything, and those files stay in the shared list.
        /// With EXPORT_REST on, only the newest file is sent, but every selected rest file is then
        /// archived and deleted. With EXPORT_REST off, the files are archived and deleted without
        /// being sent.
        /// </summary>
        private void ExportRestFileList(List<ReplFileSession8FileInfo> aExportFileList)
        {
            ReplLog.Trace("ReplTransportProvider.ExportRestFileList");

            if (mRtpd.IsGlobalCodesUsed)
            {
                return;
            }

            ReplLog.Trace("список файлов ОСТАТКИ (RABBIT_TARGET & CLASSIC_REST)");
            List<ReplFileSession8FileInfo> exportRestFileList =
                aExportFileList.Where(f =>
                                      f.FileSession.IsOK == true &&
                                      f.FileSession.Model == EReplicationModel.D4 &&
                                      f.FileSession.GlobalCodeFrom == ReplicationConfigManager.Me.GLOBAL_CODE).
                    ToList();
            ReplLog.Trace("exportRestFileList: {0}", exportRestFileList.Count);

            ReplLog.Info("Отправка REST");

            if (ReplicationConfigManager.Me.EXPORT_REST && exportRestFileList.Any())
            {
                // The filter above fixed GlobalCodeFrom to this node's code, so grouping yields
                // one group and exactly one file is sent. Example: rest files dated d1 < d2 < d3
                // send only d3. Equal dates keep their listing order, and the first of them wins.
                var exportRestFromCenterFileList =
                    exportRestFileList
                        .GroupBy(f => f.FileSession.GlobalCodeFrom)
                        .Select(g => g.OrderByDescending(t => t.FileSession.RestsDate).FirstOrDefault()).ToList();

                // Every rest file goes to the single AP_REST access point. Nothing is deleted
                // inside this send loop, because the pass below handles deletion.
                if (IsExists_RcByClassic)
                {
                    try
                    {
                        ReplLog.Trace("Начало сессии с точкой доступа:{0}", ReplicationConfigManager.Me.AP_REST);
                        ralraRex.CommonEx.AccessPoint.AccessPointManager apm = new ralraRex.CommonEx.AccessPoint.AccessPointManager(ReplicationConfigManager.Me.AP_REST);
                        try
                        {
                            ReplLog.Trace("Начало сессии с точкой доступа:{0}", ReplicationConfigManager.Me.AP_REST);
                            apm.StartSession();
                            exportRestFromCenterFileList.ForEach(item =>
                            {
                                DateTime st = DateTime.Now;
                                try
                                {
                                    String FullName = item.FileInfo.FullName;
                                    String Name = item.FileInfo.Name;
                                    ReplLog.Trace("apm.Send('{0}', '{1}')", FullName, Name);
                                    apm.Send(FullName, Name, false);
                                    ReplLog.ToDb.TransportTrace(0, st, DateTime.Now, Path.GetFileNameWithoutExtension(item.FileInfo.Name), "TransportByClassic.ExportRest", "Classic", "SEND_LS2GS", null);
                                }
                                catch (Exception exception)
                                {
                                    ReplLog.Error("Отправка REST");
                                    ReplLog.Error(exception.ToString());
                                    ReplLog.ToDb.TransportError(0, st, DateTime.Now, Path.GetFileNameWithoutExtension(item.FileInfo.Name), "TransportByClassic.ExportRest", "Classic", "CATCH", exception.ToString());
                                }
                            });
                        }
                        finally
                        {
                            ReplLog.Trace("Завершение сессии с точкой доступа:{0}", ReplicationConfigManager.Me.AP_REST);
                            apm.EndSession();
                        }                        
                    }
                    catch (Exception exception)
                    {
                        ReplLog.Error("ReplTransportProvider.Export()\n{0}", exception.ToString());
                    }
                }

                ReplLog.Trace("Rest - тупо запихать в All экчендч.");

                if (IsExists_RcByRabbit)
                {
                    // Rest packets are broadcast with SendMessageAll in the same way as the ALL
                    // reference files, with no target code.
                    exportRestFromCenterFileList.ForEach(item =>
                    {
                        DateTime st = DateTime.Now;
                        try
                        {
                            ReplLog.Trace("Cчитать файл с диска и сформировать пакет {0}", item.ToString());
                            ReplTransportPacket packet = Rsf.CreateReplTransportPacket(item);
                            string serializeObject = JsonConvert.SerializeObject(packet, this.Rsf.JsonSettings);
                            byte[] zipData = Rsf.Zip(serializeObject);
                            ReplLog.Trace("TransportByRabbit.SendMessageAll( zipData )");
                            TransportByRabbit.SendMessageAll(zipData);
                            ReplLog.ToDb.TransportTrace(0, st, DateTime.Now, Path.GetFileNameWithoutExtension(item.FileInfo.Name), "TransportByRabbit.ExportRest", "Rabbit", "SEND_LS2GS", null);
                        }
                        catch (Exception exception)
                        {
                            ReplLog.Error("Отправка REST");
                            ReplLog.Error("exportDctForAllFromCenterFileList - тупо запихать в All экчендч.");
                            ReplLog.Error(exception.ToString());
                            ReplLog.ToDb.TransportError(0, st, DateTime.Now, Path.GetFileNameWithoutExtension(item.FileInfo.Name), "TransportByClassic.ExportRest", "Classic", "CATCH", exception.ToString());
                        }
                    });
                }

                ReplLog.Trace("Удалить из папки экспорта (exportRestFileList)");
                // Runs after both channel attempts, whatever their outcome. Each file is copied to
                // the archive and then deleted, and a failure on one file leaves it on disk
                // without stopping the others.
                exportRestFileList.ForEach(item =>
                {
                    try
                    {
                        ReplicationUtils.CopyToArchive_ForGardelia(item.FileInfo.FullName);
                        ReplLog.Trace(item.FileInfo.FullName);
                        ReplicationUtils.DeleteFile(item.FileInfo.FullName);
                    }
                    catch (Exception exception)
                    {
                        ReplLog.Error("Отправка REST");
                        ReplLog.Error("Удалить из папки экспорта (exportRestFileList)");
                        ReplLog.Error(exception.ToString());
                    }
                });
            }
            else
            {
                ReplLog.Trace("Удалить из папки экспорта (exportRestFileList)");
                // With EXPORT_REST off or no rest files, the files are cleared from the export
                // folder in the same way, so they do not build up between runs.
                exportRestFileList.ForEach(item =>
                {
                    try
                    {
                        ReplicationUtils.CopyToArchive_ForGardelia(item.FileInfo.FullName);
                        ReplLog.Trace("item.FileInfo.FullName");
                        ReplicationUtils.DeleteFile(item.FileInfo.FullName);
                    }
                    catch (Exception exception)
                    {
                        ReplLog.Error("Отправка REST");
                        ReplLog.Error("Удалить из папки экспорта (exportRestFileList)");
                        ReplLog.Error(exception.ToString());
                    }
                });
            }
            ReplLog.Trace("Удалить (aExportFileList)");
            // Removes the rest files from the shared list so the network sender, which runs last,
            // does not see them.
            aExportFileList.RemoveAll(x => exportRestFileList.Contains(x));
        }
        
        /// <summary>
        /// Sends D1 and D2 files from this node whose GlobalCodeTo or GlobalCodeFromNetwork is a
        /// network code. It uses only the classic-network access points; there is no Rabbit path
        /// here. The two selections are concatenated, so a file that matches both ways appears
        /// twice.
        /// </summary>
        private void ExportNetworkDct8DocFileList(List<ReplFileSession8FileInfo> aExportFileList)
        {
            ReplLog.Trace("ReplTransportProvider.ExportNetworkDctFileList");

            ReplLog.Trace(" список файлов СПРАВОЧНИКИ (+ответки на справочники) (RABBIT_TARGET & CLASSIC_ME)");
            EReplicationModel[] replicationModelArr = new[] { EReplicationModel.D2, EReplicationModel.D1 };

            var exportNetworkDct8DocFileList = (from f in aExportFileList
                                     join gc in mRtpd.MeNetworkGlobalCodeList on f.FileSession.GlobalCodeTo.ToUpper() equals gc
                                     where f.FileSession.IsOK == true
                                           && f.FileSession.GlobalCodeFrom == ReplicationConfigManager.Me.GLOBAL_CODE
                                           && replicationModelArr.Contains(f.FileSession.Model)
                                     select f)
                .ToList();

            exportNetworkDct8DocFileList.AddRange(from f in aExportFileList
                                                  join gc in mRtpd.MeNetworkGlobalCodeList on f.FileSession.GlobalCodeFromNetwork.ToUpper() equals gc
                                                  where f.FileSession.IsOK == true
                                                        && f.FileSession.GlobalCodeFrom == ReplicationConfigManager.Me.GLOBAL_CODE
                                                        && replicationModelArr.Contains(f.FileSession.Model)
                                                  select f);
            ReplLog.Trace("exportNetworkDctFileList: {0}", exportNetworkDct8DocFileList.Count);

            ReplLog.Trace("Отправка Network DCT");

            // Merges the D2 and D1 classic-network recipient rows into one list, so that a single
            // pair of joins serves both models.
            var apExportByClassicList = mRtpd.GetGlobalCode8ApExportMnemoCodeByClassicNetwork(EReplicationModel.D2)
                .Union(mRtpd.GetGlobalCode8ApExportMnemoCodeByClassicNetwork(EReplicationModel.D1)).Distinct().ToList();

            ReplLog.Trace("Отправка DCT через CLASSIC_ME");
            var globalCode8ApMnemoCodeList =
                exportNetworkDct8DocFileList
                    .Join(apExportByClassicList,
                            f => f.FileSession.GlobalCodeTo.ToUpper(),
                            r => r.GLOBAL_CODE.ToUpper(),
                            (f, r) => new { f, r }
                         )
                    .OrderBy(c => c.r.AP_EXPORT)
                    .Select(c => new { c.r.AP_EXPORT, c.r.GLOBAL_CODE, c.f })
                    .ToList();
            // Adds pairs matched through GlobalCodeFromNetwork; they are not re-sorted with the
            // first set, but GroupBy below collects items by key regardless of their order.
            globalCode8ApMnemoCodeList.AddRange( exportNetworkDct8DocFileList
                    .Join(apExportByClassicList,
                            f => f.FileSession.GlobalCodeFromNetwork.ToUpper(),
                            r => r.GLOBAL_CODE.ToUpper(),
                            (f, r) => new { f, r }
                         )
                    .OrderBy(c => c.r.AP_EXPORT)
                    .Select(c => new { c.r.AP_EXPORT, c.r.GLOBAL_CODE, c.f }) );

            // Opens one session per access point, the same as in the non-network DCT path, and a
            // failure to open one skips only that access point.
            foreach (var g in globalCode8ApMnemoCodeList.GroupBy(x => x.AP_EXPORT))
            {
                try
                {
                    ReplLog.Trace("точка доступа, куда надо положить файлы: {0}", g.Key);
                    String apMnemocode = g.Key;
                    ReplLog.Trace("Начало сессии с точкой доступа:{0}", apMnemocode);
                    ralraRex.CommonEx.AccessPoint.AccessPointManager apm = new ralraRex.CommonEx.AccessPoint.AccessPointManager(apMnemocode);
                    try
                    {
                        ReplLog.Trace("Начало сессии с точкой доступа:{0}", apMnemocode);
                        apm.StartSession();
                        globalCode8ApMnemoCodeList
                            .Where(x => x.AP_EXPORT == apMnemocode)
                            .ToList().ForEach(item =>
                            {
                                DateTime st = DateTime.Now;
                                try
                                {
                                    String FullName = item.f.FileInfo.FullName;
                                    String Name = item.f.FileInfo.Name;
                                    ReplLog.Trace("apm.Send('{0}', '{1}')", FullName, Name);
                                    apm.Send(FullName, Name, false);
                                    ReplLog.Trace("ReplicationUtils.DeleteFile {0}", FullName);
                                    // The delete follows the send without the archive copy that
                                    // the non-network DCT and DOC paths make.
                                    ReplicationUtils.DeleteFile(FullName);
                                    ReplLog.ToDb.TransportTrace(0, st, DateTime.Now, Path.GetFileNameWithoutExtension(item.f.FileInfo.Name), "TransportByClassic.ExportRest", "Classic", "SEND_LS2GS", null);
                                }
                                catch (Exception exception)
                                {
                                    ReplLog.Error("Отправка DCT");
                                    ReplLog.Error("точка доступа, куда надо положить файлы: {0}", g.Key);
                                    ReplLog.Error(exception.ToString());
                                    ReplLog.ToDb.TransportError(0, st, DateTime.Now, Path.GetFileNameWithoutExtension(item.f.FileInfo.Name), "TransportByClassic.ExportDct", "Classic", "CATCH", exception.ToString());
                                }
                            });
                    }
                    finally
                    {
                        apm.EndSession();
                    }
                }
                catch (Exception exception)
                {
                    ReplLog.Error("ReplTransportProvider.Export()\n{0}", exception.ToString());
                }
            }
            ReplLog.Trace("Удалить (aExportFileList)");
            // Removes every network file selected above from the shared list; this is the last
            // sender, so the remaining items are simply dropped when Export returns.
            aExportFileList.RemoveAll(x => exportNetworkDct8DocFileList.Contains(x));
        }

        /// <summary>
        /// The order matters. Preparing creates the folder that the listing needs, and invalid
        /// files go to the error folder before anything is sent. The ALL broadcast runs before the
        /// targeted DCT sender, so files addressed to ALL have left the list first. The network
        /// sender runs last, on whatever no earlier sender selected.
        /// </summary>
        public void Export()
        {
            ReplLog.Trace("ReplTransportProvider.Export");

            try
            {
                ReplLog.Trace("Подготовить папку для Экспорта");
                ExportPrepare();
                
                ReplLog.Trace("Получение списка файлов к отправке");
                List<ReplFileSession8FileInfo> exportFileList = GetFileListToExport();

                ReplLog.Trace("список файлов, которые не прошли валидацию (Переместить в папку \\EXPORT\\ERROR).");
                NonValidedFilesMoveToExportError(exportFileList);

                ReplLog.Info("Отправка файлов:");
                ExportDctForAllFileList(exportFileList);
                ExportDctFileList(exportFileList);
                ExportDocFileList(exportFileList);
                ExportRestFileList(exportFileList);

                ExportNetworkDct8DocFileList(exportFileList);

            }
            catch (Exception exception)
            {
                ReplLog.Error("ReplTransportProvider.Export()\n{0}", exception.ToString());
            }
        } 
        #endregion

        #region Delete
        public void Delete()
        {
            ReplLog.Trace("ReplTransportProvider.Delete");

            try
            {
                // Only the center processes must-delete files; every other node returns at once.
                if (!ReplicationConfigManager.IsCenter)
                {
                    return;
                }

                ReplLog.Trace("Получение папки локального хранилища.");
                string localStoreExportMustDelPath = ReplicationConfigManager.LocalStoreExportMustDelPath;
                ReplLog.Trace(String.Format("localStoreExportMustDelPath: {0}", localStoreExportMustDelPath));
                if (!Directory.Exists(localStoreExportMustDelPath))
                {
                    ReplLog.Trace("Создание папки локального хранилища: {0}", localStoreExportMustDelPath);
                    Directory.CreateDirectory(localStoreExportMustDelPath);
                }
                ReplLog.Trace("список файлов pathLocalStoreExportInfo");

                // The *.* pattern lists all top-level files, including names without an extension;
                // each name is parsed into a FileSession without an IsOK filter.
                DirectoryInfo dir = new DirectoryInfo(localStoreExportMustDelPath);
                List<ReplFileSession8FileInfo> exportMustDelFileList =
                    (from fileInfo in dir.GetFiles("*.*")
                     select new {fileInfo, fileSession = new FileSession(fileInfo.Name)}
                     into c
                     select new ReplFileSession8FileInfo(c.fileSession, c.fileInfo))
                        .ToList();
                ReplLog.Trace("exportMustDelFileList: {0}", exportMustDelFileList.Count);

                // An empty folder ends the call before any channel is contacted.
                if (exportMustDelFileList.Count < 1)
                {
                    return;
                }

                if (IsExists_RcByClassic
                    || IsExists_RcByClassicNetwork)
                {
                    ReplLog.Trace("TransportByClassic.Delete: {0}", exportMustDelFileList);
                    // The classic channel receives the whole list when either classic recipient
                    // list is non-empty.
                    TransportByClassic.Delete(mRtpd, exportMustDelFileList);
                }

                // Any file still on disk after the classic call, including every file when no
                // classic recipient exists, is moved to the must-delete error folder.
                exportMustDelFileList.ForEach(f =>
                {
                    if (File.Exists(f.FileInfo.FullName))
                    {
                        ReplicationUtils.MoveToMustDelError(f.FileInfo.FullName);
                    }
                });

            }
            catch (Exception exception)
            {
                ReplLog.Error("ReplTransportProvider.Delete()\n{0}", exception.ToString());
            }
        } 
        #endregion

        #region Implementation

        /// <summary>
        /// Reads the response archives (resp*.rar, top level only) in one raw-data code folder and
        /// keeps those whose name parses and marks a response. It hands them with their bodies to
        /// the database, which returns a to-do row for each file. A GSTORE_DEL flag creates a
        /// must-delete command for the file, and a RAWDATA_DEL flag moves the local file to the
        /// archive.
        /// </summary>
        private void LoadRespXXXFromFileToDb(string aRawDataWithGlobalCodePath )
        {
            ReplLog.Trace("ReplTransportProvider.LoadRespFromFileToDb");

            try
            {
                if (false == Directory.Exists(aRawDataWithGlobalCodePath))
                {
                    ReplLog.Trace("Папка ({0}) не найдена.", aRawDataWithGlobalCodePath);
                    return;
                }

                ReplLog.Trace("Начало получение списка файлов");
                DirectoryInfo rawDataWithGlobalCodeReplPathDirectoryInfo = new DirectoryInfo(aRawDataWithGlobalCodePath);
                // FileSession is built from the full path here, while the export side builds it
                // from the bare name. A RespBody is constructed for every matching file before the
                // IsOK and IsResponce filter runs.
                List<ReplFileSession8RespBodyItem> respFileList =
                    (from fileName in
                         rawDataWithGlobalCodeReplPathDirectoryInfo.GetFiles("resp*.rar",
                                                                             SearchOption.TopDirectoryOnly).ToList()
                     select new { fileName, fileSession = new FileSession(fileName.FullName) }
                     into c
                     select new { file = c, respBody = new RespBody(c.fileName.FullName) }
                     into c
                     where c.file.fileSession.IsOK 
                        && c.file.fileSession.IsResponce
                     select new ReplFileSession8RespBodyItem(c.file.fileSession, c.respBody)).ToList();
                ReplLog.Trace("respFileList.Count: {0}", respFileList.Count);

                if (respFileList.Count > 0)
                {
                    ClassUtils.ExportIEnumerableToTempTableRespBody<ReplFileSession8RespBodyItem> exportListToTempTable =
                        new ClassUtils.ExportIEnumerableToTempTableRespBody<ReplFileSession8RespBodyItem>(respFileList);

                    // Execute runs before the query, and the query takes no parameters, so keep
                    // this order when changing either call.
                    exportListToTempTable.Execute();

                    // Dapper arguments: no parameters, no transaction, buffered results and a
                    // 600-second command timeout. The text is a bare procedure name, which SQL
                    // Server runs as a procedure call when it is the whole batch.
                    List<ReplFileSessionToDo> replFileSessionTransportTodoFilterList = ReplicationConnection.Connection.Query<ReplFileSessionToDo>(
                        "DBO.[REPL_BATCH_LOADING_RESP]",
                        null,
                        null,
                        true,
                        600,
                        CommandType.Text)
                        .ToList();

                    replFileSessionTransportTodoFilterList.ForEach(
                        x =>
                        {
                            // Contains here is case-sensitive, unlike the IMPORT_DEL checks
                            // further down. A row may carry both flags, in which case both actions
                            // run. An exception on any row ends the loop, so later rows wait for
                            // the next Import.
                            if (x.ToDoWithGStore.Contains("GSTORE_DEL"))
                            {
                                ReplicationUtils.CreateCommand_MustDel(x.FileName);
                            }

                            if (x.ToDoWithRawData.Contains("RAWDATA_DEL"))
                            {
                                string fileName = Path.Combine(aRawDataWithGlobalCodePath, x.FileName);
                                ReplicationUtils.MoveToArchive(fileName);
                            }
                        });
                }
            }
            catch (Exception exception)
            {
                ReplLog.Error("Ошибка в ReplTransportProvider.LoadRespFromFileToDb:");
                ReplLog.Error(exception.ToString());
            }
        }

        /// <summary>
        /// Lists every top-level file in one import code folder and sends their parsed sessions to
        /// the database, then archives each file whose returned row asks for IMPORT_DEL. No IsOK
        /// filter is applied, so files whose names do not parse are sent too.
        /// </summary>
        private void DeleteUnnecessaryFileSessionFromImportPath(string aImportWithGlobalCodePath)
        {
            ReplLog.Trace("ReplTransportProvider.DeleteUnnecessaryFileSessionFromImportPath");

            try
            {
                if (false == Directory.Exists(aImportWithGlobalCodePath))
                {
                    ReplLog.Trace("Папка ({0}) не найдена.", aImportWithGlobalCodePath);
                    return;
                }

                ReplLog.Trace("Начало получение списка файлов");
                DirectoryInfo localStoreImportWithGlobalCodePathDirectoryInfo = new DirectoryInfo(aImportWithGlobalCodePath);
                List<FileSession> oldFileList =
                    (from fileName in localStoreImportWithGlobalCodePathDirectoryInfo.GetFiles("*.*", SearchOption.TopDirectoryOnly).ToList()
                     select new { fileName, fileSession = new FileSession(fileName.FullName) }
                     into c
                     select c.fileSession).ToList();
                ReplLog.Trace("oldFileList.Count: {0}", oldFileList.Count);

                if (oldFileList.Count > 0)
                {
                    ClassUtils.ExportIEnumerableToTempTable<FileSession> exportListToTempTable =
                        new ClassUtils.ExportIEnumerableToTempTable<FileSession>(oldFileList);

                    // As in the response loader, the list is exported before the parameterless
                    // procedure call, and the two calls must stay in this order.
                    exportListToTempTable.Execute();

                    List<ReplFileSessionToDo> replFileSessionTransportTodoFilterList = ReplicationConnection.Connection.Query<ReplFileSessionToDo>(
                        "DBO.[REPL_FILE_SESSION_TRANSPORT_TODO_FILTER]",
                        null,
                        null,
                        true,
                        600,
                        CommandType.Text)
                        .ToList();

                    replFileSessionTransportTodoFilterList.ForEach(
                        x =>
                            {
                                string fullFilename = Path.Combine(aImportWithGlobalCodePath, x.FileName);

                                try
                                {
                                    // A case-insensitive substring search, so a value such as
                                    // x,import_del also matches. Each row has its own try, so one
                                    // failed move does not stop the rest.
                                    if (x.ToDoWithImport.IndexOf("IMPORT_DEL", StringComparison.CurrentCultureIgnoreCase) >= 0)
                                    {
                                        ReplLog.Trace("ReplicationUtils.MoveToArchive('{0}')'", fullFilename);
                                        ReplicationUtils.MoveToArchive(fullFilename);
                                    }
                                }
                                catch (Exception exception)
                                {
                                    ReplLog.Error("Ошибка при Перемещении в архив файла: {0}", fullFilename);
                                    ReplLog.Error(exception.ToString());
                                }
                            });
                }
            }
            catch (Exception exception)
            {
                ReplLog.Error("Ошибка в ReplTransportProvider.DeleteFileSessionFromImportPath:");
                ReplLog.Error(exception.ToString());
            }
        }
        
        /// <summary>
        /// Same as DeleteUnnecessaryFileSessionFromImportPath except for the exporter class and the
        /// procedure; the network procedure supplies the rows that decide what is archived in
        /// network code folders.
        /// </summary>
        private void DeleteUnnecessaryFileSessionNetworkFromImportPath(string aImportWithGlobalCodePath)
        {
            ReplLog.Trace("ReplTransportProvider.DeleteUnnecessaryFileSessionNetworkFromImportPath");

            try
            {
                if (false == Directory.Exists(aImportWithGlobalCodePath))
                {
                    ReplLog.Trace("Папка ({0}) не найдена.", aImportWithGlobalCodePath);
                    return;
                }

                ReplLog.Trace("Начало получение списка файлов");
                DirectoryInfo localStoreImportWithGlobalCodePathDirectoryInfo = new DirectoryInfo(aImportWithGlobalCodePath);
                List<FileSession> oldFileList =
                    (from fileName in localStoreImportWithGlobalCodePathDirectoryInfo.GetFiles("*.*", SearchOption.TopDirectoryOnly).ToList()
                     select new { fileName, fileSession = new FileSession(fileName.FullName) }
                     into c
                     select c.fileSession).ToList();
                ReplLog.Trace("oldFileList.Count: {0}", oldFileList.Count);

                if (oldFileList.Count > 0)
                {
                    ClassUtils.ExportIEnumerableToTempTableNetwork<FileSession> exportListToTempTable =
                        new ClassUtils.ExportIEnumerableToTempTableNetwork<FileSession>(oldFileList);

                    exportListToTempTable.Execute();

                    List<ReplFileSessionToDo> replFileSessionTransportTodoFilterList = ReplicationConnection.Connection.Query<ReplFileSessionToDo>(
                        "DBO.[REPL_FILE_SESSION_TRANSPORT_TODO_FILTER_NETWORK]",
                        null,
                        null,
                        true,
                        600,
                        CommandType.Text)
                        .ToList();

                    replFileSessionTransportTodoFilterList.ForEach(
                        x =>
                        {
                            string fullFilename = Path.Combine(aImportWithGlobalCodePath, x.FileName);

                            try
                            {
                                // The same case-insensitive IMPORT_DEL test as the non-network
                                // variant, so both procedures mark files for archiving in the same
                                // way.
                                if (x.ToDoWithImport.IndexOf("IMPORT_DEL", StringComparison.CurrentCultureIgnoreCase) >= 0)
                                {
                                    ReplLog.Trace("ReplicationUtils.MoveToArchive('{0}')'", fullFilename);
                                    ReplicationUtils.MoveToArchive(fullFilename);
                                }
                            }
                            catch (Exception exception)
                            {
                                ReplLog.Error("Ошибка при Перемещении в архив файла: {0}", fullFilename);
                                ReplLog.Error(exception.ToString());
                            }
                        });
                }
            }
            catch (Exception exception)
            {
                ReplLog.Error("Ошибка в ReplTransportProvider.DeleteFileSessionFromImportPath:");
                ReplLog.Error(exception.ToString());
            }
        } 
        #endregion
    }
}
