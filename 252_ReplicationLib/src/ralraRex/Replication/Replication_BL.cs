/*
 * Moves replication data between this database and its peers through SQL Server stored procedures
 * and packed files. Outgoing sessions are created in the database. PrepareSession turns them into
 * a folder of per-table XML files plus manifest.xml and packs it into an archive. Incoming
 * archives go the other way through LoadSessionAuto: it unpacks, reads the manifest and session
 * header files, stages rows in temporary objects in 500-row batches, runs each table's import
 * procedure, and records the session state and a response. ReceiveSessions, ImportRespSessions and
 * SendSessions loop over active configs and models and hand file transport to LocalRepository. All
 * database work shares ReplicationConnection.Connection, so session-local temp tables and context
 * flags set by one step are visible to the next.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Xml;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.MetaData.Core;
using static ralraRex.MetaData.LicenseChecker;
using ralraRex.MetaData.Server;
using Dapper;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.Collections;
using ReplicationShared.UnifiedReferenceBook;
using ReplicationLib;
using ReplicationLib.Client;
using ReplicationLib.ReplConfig;
using ReplicationLib.Snapshot;
using ReplicationShared;

namespace ralraRex.Replication
{
    /// <summary>
    /// Holds no database state of its own: every call goes through the static
    /// ReplicationConnection, so instances are cheap. The only instance state is ShowWinForm, and
    /// the import steps must run in order on that one shared connection.
    /// </summary>
    public class Replication_BL
    {
        /// <summary>
        /// Controls interactive UI. It is passed to every LocalRepository built here, to DoExport
        /// in PrepareSession and to AccessPointManager.Receive, and it gates the error MessageBox
        /// in SendSessions. SendSessions overwrites it, so it also changes the behaviour of later
        /// calls on the same instance.
        /// </summary>
        bool ShowWinForm;

        public Replication_BL(bool showWinForm)
        {
            ShowWinForm = showWinForm;
        }

        /// <summary>
        /// Thin wrapper over ReplicationConnection.SetAppLock; the boolean it returns is passed
        /// back unchanged.
        /// </summary>
        public bool GetReplicationLock(EReplicationLockResource resourceName)
        {
            return ReplicationConnection.SetAppLock(resourceName);
        }

        /// <summary>
        /// Same lock request, also returning the lock's message text to the caller.
        /// </summary>
        public bool GetReplicationLock(EReplicationLockResource resourceName, out string msg )
        {
            return ReplicationConnection.SetAppLock(resourceName, out msg);
        }

        /// <summary>
        /// Availability is decided only by License.IsNetwork, without any database call.
        /// </summary>
        public static bool HasReplication()
        {
            return License.IsNetwork;
        }

        /// <summary>
        /// Gives the same answer as HasReplication: the model dictionary counts as active exactly
        /// when replication is available.
        /// </summary>
        public static bool ReplicationModelDictIsActive()
        {
            return HasReplication();
        }

        /// <summary>
        /// Runs the goods collapse only on a peripheral node, where ReplConfigSelfIsCenter is
        /// false; on the center it only writes the BEGIN and END traces. Any exception from the
        /// center check or the collapse is logged and traced, never rethrown. ReceiveSessions calls
        /// this from its finally block.
        /// </summary>
        public void EsGoodsCollapseEx()
        {
            // The chain id returned by the BEGIN trace is reused by the CATCH and END traces,
            // which links the three entries.
            long replLogChainId = ReplLog.ToDb.ReplTrace(0, Guid.Empty, "c#:EsGoodsCollapseEx", "INFO", "BEGIN", "");

            try
            {
                if( ReplConfigSelfIsCenter() == false)
                {
                    ReplicationUtils.WriteLog("Запуск свертки товаров в периферии (единый справочник)");
                    CHANGE_DOCUMENTS_BL.Instance.ChangeDocuments();
                    ReplicationUtils.WriteLog("Свертка товаров завершена");
                }
            }
            catch (Exception ex)
            {
                string exMsg = string.Format("EsGoodsCollapseEx: {0}", ex.Message);
                ReplicationUtils.WriteLog(exMsg);
                ReplLog.ToDb.ReplTrace(replLogChainId, Guid.Empty, "c#:EsGoodsCollapseEx", "INFO", "CATCH", exMsg);
            }

            ReplLog.ToDb.ReplTrace(replLogChainId, Guid.Empty, "c#:EsGoodsCollapseEx", "INFO", "END", "");
        }

        public void OwnerTransBeginResetByTimeout()
        {
            // 1.чистим владельца, который взял запись на редакт просрочил время
            try
            {
                // The database procedure does the timeout check itself. A failure is logged with
                // the full exception text and swallowed, so callers never see an exception from
                // this method.
                ReplicationConnection.ExecuteNonQuery("EXEC REPL_OWNER_TRANS_BEGIN_RESET_BY_TIMEOUT");
            }
            catch (Exception e)
            {
                ReplicationUtils.WriteLog(string.Format("OwnerTransBeginResetByTimeout: {0}", e.ToString()));
            }
        }

        /// <summary>
        /// Asks the database whether the local config is the center. The scalar is unboxed straight
        /// to bool, so the function must return a non-null bit; a NULL would raise
        /// InvalidCastException. The answer gates the goods collapse (peripheral only) and
        /// DCT_FOR_ALL sending (center only).
        /// </summary>
        public static bool ReplConfigSelfIsCenter()
        {
            using (SqlCommandEx scLocal = new SqlCommandEx("SELECT DBO.REPL_REPL_CONFIG_SELF_IS_CENTER()", ReplicationConnection.Connection))
            {
                scLocal.CommandType = CommandType.Text;
                object r = scLocal.ExecuteScalar();
                return (bool)r;
            }
        }

        /// <summary>
        /// Same non-null bit rule as ReplConfigSelfIsCenter. ReceiveSessions uses it to decide
        /// whether network configs are loaded at all.
        /// </summary>
        public static bool IsUseReplicationNetwork()
        {
            using (SqlCommandEx sc = new SqlCommandEx("SELECT DBO.FN_GET_SYS_OPTION_USE_REPLICATION_NETWORK ()", ReplicationConnection.Connection))
            {
                sc.CommandType = CommandType.Text;
                object r = sc.ExecuteScalar();
                return (bool)r;
            }
        }

        /// <summary>
        /// Reads a database flag with the same non-null bit rule as the other scalar checks above.
        /// </summary>
        public static bool IsExecuteTransportOnUiAction()
        {
            using (SqlCommandEx sc = new SqlCommandEx("SELECT DBO.FN_REPL_EXECUTE_TRANSPORT_ON_UI_ACTION ()", ReplicationConnection.Connection))
            {
                sc.CommandType = CommandType.Text;
                object r = sc.ExecuteScalar();
                return (bool)r;
            }
        }

        /// <summary>
        /// Reads another database flag; the function must return a non-null bit, because the value
        /// is unboxed directly.
        /// </summary>
        public static bool IsExecuteTransportAsynchronousWithCore()
        {
            using (SqlCommandEx sc = new SqlCommandEx("SELECT DBO.FN_REPL_EXECUTE_TRANSPORT_TRANSPORT_ASYNCHRONOUS_WITH_CORE ()", ReplicationConnection.Connection))
            {
                sc.CommandType = CommandType.Text;
                object r = sc.ExecuteScalar();
                return (bool)r;
            }
        }

        /// <summary>
        /// Creates an outgoing session through REPL_SESSION_CREATE and returns its id from the
        /// output parameter; every result set the procedure returns is loaded into ds. On any
        /// failure the error is logged, ds is set to null and Guid.Empty is returned, so callers
        /// must test the Guid before touching ds. The connection is passed in explicitly instead of
        /// using the shared one.
        /// </summary>
        public Guid CreateSession(
            REPLICATION_CONFIG config, 
            XmlDocument doc,
            out DataSet ds, 
            EReplicationModel replModel,
            int idTable,
            SqlConnection con
            )
        {
            // A null config is sent as Guid.Empty instead of being rejected.
            Guid configId = config == null ? Guid.Empty : config.ID_REPLICATION_CONFIG;
            // Boxed so that the conditional can yield either DBNull or the int: idTable 0 is sent
            // as NULL, while idTable 42 is sent as 42.
            object oTableId = idTable == 0 ? DBNull.Value : (object)idTable;

            ds = new DataSet();
            SqlDataAdapter da = new SqlDataAdapter();
            SqlCommandEx sc = new SqlCommandEx("REPL_SESSION_CREATE", con);
            sc.CommandType = CommandType.StoredProcedure;
            sc.AddParameterIn("@ID_REPLICATION_CONFIG", SqlDbType.UniqueIdentifier, configId);
            // Size 36 with a null value makes this an in/out parameter that the procedure fills.
            // Its value is read back only after Fill has consumed all results.
            sc.AddParameterIO("@ID_REPLICATION_SESSION", SqlDbType.UniqueIdentifier, 36, null);
            sc.AddParameterIn("@XMLPARAM", SqlDbType.NText, doc.InnerXml);
            sc.AddParameterIn("@REPLICATION_MODEL", SqlDbType.VarChar, replModel.ToString());
            sc.AddParameterIn("@ID_TABLE", SqlDbType.Int, oTableId );
            da.SelectCommand = sc.SqlCommand;

            try
            {
                // StartOperation and Pause bracket the fill. Pause receives the new session id, so
                // it can only run after the output parameter has been read.
                OperationPause.StartOperation();
                da.Fill(ds);
                // Output parameters become available only after the adapter has read every result
                // set, which is why the id is read after Fill.
                Guid sessionGuid = sc.SqlCommand.GetGuid("@ID_REPLICATION_SESSION");
                OperationPause.Pause(10, sessionGuid);
                return sessionGuid;
            }
            catch (Exception e)
            {
                if (config != null)
                    ReplicationUtils.WriteLog(string.Format("Ошибка при создании сессии для контрагента: {0}  {1}", config.CONTRACTOR_NAME, e.Message));
                else
                    ReplicationUtils.WriteLog(string.Format("Ошибка при создании сессии для всех: {0}", e.Message));
                ds = null;
                return Guid.Empty;
            }

        }

        /// <summary>
        /// Runs on the shared connection without a try, so exceptions go straight to the caller.
        /// </summary>
        public static void ReplLogClearObjectNotExists()
        {
            SqlCommandEx replLogCmdClearObjNotExists = new SqlCommandEx("USP_REPL_LOG_ADD_CLEAR_OBJECT_NOT_EXISTS", ReplicationConnection.Connection)
            {
                CommandType = CommandType.StoredProcedure
            };

            replLogCmdClearObjNotExists.ExecuteNonQuery();
        }

        /// <summary>
        /// Creates the one rest session shared by all recipients. It first throws
        /// AbortReplicationException if the blocking app lock exists. It then returns Guid.Empty
        /// without creating anything when the self config has EXPORT_REST off or no self row
        /// exists. Unlike CreateSession, a failure inside the procedure is not caught here.
        /// </summary>
        public Guid CreateSessionRest()
        {
            ReplicationConnection.ThrowAbortReplicationIfExistsRDwhAppLock();

            if (!ExportRest())
                return Guid.Empty;

            ReplicationUtils.WriteLog("Создание общей для всех сессии остатков");

            SqlCommandEx sc = new SqlCommandEx("REPL_SESSION_REST_CREATE", ReplicationConnection.Connection);
            sc.CommandType = CommandType.StoredProcedure;
            sc.AddParameterIO("@ID_REPLICATION_SESSION", SqlDbType.UniqueIdentifier, 36, null);
            sc.ExecuteNonQuery();
            return sc.SqlCommand.GetGuid("@ID_REPLICATION_SESSION");
        }

        /// <summary>
        /// Only a peripheral node creates goods-collapse sessions; on the center this returns at
        /// once. Sessions are made only for configs that are active, not self, and whose
        /// EXPORT_MODEL is exactly CENTER.
        /// </summary>
        public void CreateSessions_GoodsCollapse()
        {
            if (ReplConfigSelfIsCenter() == true)
                return;

            REPLICATION_CONFIG_BL replConfigBl = new REPLICATION_CONFIG_BL();
            foreach (REPLICATION_CONFIG rc in replConfigBl.List())
            {
                if (!rc.IS_SELF && rc.IS_ACTIVE && rc.EXPORT_MODEL == "CENTER")
                {
                    CreateSessions_GoodsCollapse(rc);
                }
            }
        }

        /// <summary>
        /// Creates CREATE_SESSION_COUNT sessions for one config, but never fewer than one: a count
        /// of 0 or 1 gives one session, a count of 3 gives three. The first failed creation
        /// (Guid.Empty) ends the loop. For example, with count 3 and a failure on the second try,
        /// only one session exists.
        /// </summary>
        public void CreateSessions_GoodsCollapse(REPLICATION_CONFIG config)
        {
            long countSesssion = 1;
            if (config.CREATE_SESSION_COUNT > 1)
                countSesssion = config.CREATE_SESSION_COUNT;

            ReplicationUtils.WriteLog("Создание сессий досвертки товаров для {0}", config.CONTRACTOR_NAME);

            SqlConnection con = ReplicationConnection.Connection;

            // Создание нескольких сессий
            for (int n = 0; n < countSesssion; n++)
            {
                Guid sessionGuid = CreateSessionGoodsCollapse(config, con);

                if (sessionGuid == Guid.Empty)
                    return;
            }
        }

        /// <summary>
        /// Checks the abort lock first, then runs REPL_SESSION_CREATE_GOODS_COLLAPSE and returns
        /// the output session id. A null config is sent as Guid.Empty. Procedure errors are logged
        /// and turned into Guid.Empty, which the caller's loop treats as a stop. An
        /// AbortReplicationException from the lock check is not caught here.
        /// </summary>
        public Guid CreateSessionGoodsCollapse(REPLICATION_CONFIG config,
                                          SqlConnection con)
        {
            ReplicationConnection.ThrowAbortReplicationIfExistsRDwhAppLock();

            Guid configId = Guid.Empty;
            if (config != null)
                configId = config.ID_REPLICATION_CONFIG;

            using (SqlCommandEx sc = new SqlCommandEx("REPL_SESSION_CREATE_GOODS_COLLAPSE", con))
            {
                sc.CommandType = CommandType.StoredProcedure;
                sc.AddParameterIn("@ID_REPLICATION_CONFIG", SqlDbType.UniqueIdentifier, configId);
                sc.AddParameterIO("@ID_REPLICATION_SESSION", SqlDbType.UniqueIdentifier, 36, null);
                try
                {
                    sc.ExecuteNonQuery();
                    return sc.SqlCommand.GetGuid("@ID_REPLICATION_SESSION");
                }
                catch (Exception e)
                {
                    ReplicationUtils.WriteLog(string.Format("Ошибка при создании сессии досвертки товаров для контрагента: {0}  {1}", config.CONTRACTOR_NAME, e.Message));
                    return Guid.Empty;
                }
            }

        }

        /// <summary>
        /// Loads responses from one sender for one model through LocalRepository.ReceiveResponses.
        /// AbortReplicationException is rethrown so that a global abort ends the whole import loop.
        /// Any other failure is logged, written as an error in the trace chain and swallowed, so
        /// the caller moves on to the next model or contractor.
        /// </summary>
        private void ImportRespSessionsInternal(LocalRepository localRep,
                                                EReplicationModel replModel,
                                                REPLICATION_CONFIG rcFrom,
                                                REPLICATION_CONFIG rcNetwork = null)
        {
            ReplicationConnection.ThrowAbortReplicationIfExistsRDwhAppLock();
            
            // Built once for the BEGIN trace; it names the contractor, its global code and the
            // model.
            string replConfRepModelInfo = string.Format("Контрагент: {0}, код: {1}, модель: {2}", rcFrom.CONTRACTOR_NAME, rcFrom.GLOBAL_CODE, replModel);
            // A non-null rcNetwork marks the network path, and the trace event name gets a suffix
            // so that both paths can be told apart in the log.
            string replLogEvent = "c#:ImportRespSessionsInternal::ReceiveResponses" + (rcNetwork == null ? "" : " (network)");
            long replLogChainId = ReplLog.ToDb.ReplTrace(0, Guid.Empty, replLogEvent, "INFO", "BEGIN", replConfRepModelInfo);
            try
            {
                localRep.ReceiveResponses(replModel, rcFrom, rcNetwork);
                ReplLog.ToDb.ReplTrace(replLogChainId, Guid.Empty, replLogEvent, "INFO", "END", "");
            }
            catch (AbortReplicationException)
            {
                throw;
            }
            catch (Exception e)
            {
                string exMsg = string.Format("Прервана загрузка сессий от [{0} / {1} / {2}], ошибка: [{3}]",
                                             rcFrom.CONTRACTOR_NAME, rcFrom.GLOBAL_CODE, replModel, e.Message);
                ReplicationUtils.WriteLog(exMsg);
                ReplLog.ToDb.ReplError(replLogChainId, Guid.Empty, replLogEvent, "ERROR", "CATCH", exMsg);
            }
        }

        /// <summary>
        /// Imports response packages. A null or empty repConfGlobalCode means all active non-self
        /// contractors; otherwise only the contractor with that code is used. replModel
        /// default(EReplicationModel) means every model, and any other value selects just that one.
        /// </summary>
        public void ImportRespSessions(EReplicationModel replModel, string repConfGlobalCode)
        {
            ReplicationConnection.ThrowAbortReplicationIfExistsRDwhAppLock();

            string msg = "Загрузка ответок" + (string.IsNullOrEmpty(repConfGlobalCode) ? "" : string.Format(" от участника репликации {0}", repConfGlobalCode));
            ReplicationUtils.WriteLog(msg);

            long replLogChainId = ReplLog.ToDb.ReplTrace(0, Guid.Empty, "c#:ImportRespSessions", "INFO", "BEGIN", msg);
            ReplLog.ToDb.ReplClear();

            REPLICATION_CONFIG_BL replConfigBl = new REPLICATION_CONFIG_BL();
            List<REPLICATION_CONFIG> rclist = replConfigBl.ListActiveAndNotSelf(repConfGlobalCode);
            List<REPLICATION_CONFIG> rclistNetwork = replConfigBl.ListActiveAndNotSelfNetwork(repConfGlobalCode);
            REPLICATION_CONFIG self = replConfigBl.LoadSelf();
            REPLICATION_CONFIG center = replConfigBl.LoadCenter();

            // One repository, built for the self config, serves every contractor and model in this
            // run.
            LocalRepository localRep = new LocalRepository(self, ShowWinForm);

            try
            {
                // Direct contractors only. Configs bound to a network are skipped here, because
                // the second loop handles them with the center as sender. For each contractor the
                // order is DCT, then DCT_FOR_ALL, then DOC.
                foreach (REPLICATION_CONFIG rc in rclist.Where(a => a.ID_REPLICATION_NETWORK == Guid.Empty).ToList())
                {
                    // Each list entry is reloaded by id before use instead of using the list item
                    // directly.
                    REPLICATION_CONFIG replConfig = replConfigBl.Load(rc.ID_REPLICATION_CONFIG, false);

                    if (replModel == default(EReplicationModel) || replModel == EReplicationModel.DCT)
                        ImportRespSessionsInternal(localRep, EReplicationModel.DCT, replConfig, null);

                    if (replModel == default(EReplicationModel) || replModel == EReplicationModel.DCT_FOR_ALL)
                        ImportRespSessionsInternal(localRep, EReplicationModel.DCT_FOR_ALL, replConfig, null);

                    if (replModel == default(EReplicationModel) || replModel == EReplicationModel.DOC)
                        ImportRespSessionsInternal(localRep, EReplicationModel.DOC, replConfig, null);
                }

                // Network configs import only DCT and DOC, with the center config as the sender
                // and the network config as rcNetwork. Unlike ReceiveSessions, this loop does not
                // check IsUseReplicationNetwork.
                foreach (REPLICATION_CONFIG rcNetwork in rclistNetwork)
                {
                    REPLICATION_CONFIG replConfigNetwork = replConfigBl.Load(rcNetwork.ID_REPLICATION_CONFIG, false);
                    if (replModel == default(EReplicationModel) || replModel == EReplicationModel.DCT)
                        ImportRespSessionsInternal(localRep, EReplicationModel.DCT, center, replConfigNetwork);
                    
                    if (replModel == default(EReplicationModel) || replModel == EReplicationModel.DOC)
                        ImportRespSessionsInternal(localRep, EReplicationModel.DOC, center, replConfigNetwork);
                }
            }
            finally
            {
                // END is traced even when an AbortReplicationException leaves the loops.
                ReplLog.ToDb.ReplTrace(replLogChainId, Guid.Empty, "c#:ImportRespSessions", "INFO", "END", "");
            }
        }

        /// <summary>
        /// Follows the same error rules as ImportRespSessionsInternal: an abort is rethrown, and
        /// everything else is logged and swallowed. LoadNewSessions is given this instance, so it
        /// works with the same ShowWinForm setting.
        /// </summary>
        private void ReceiveSessionsInternal(
                                        LocalRepository localRep,
                                        EReplicationModel replModel,
                                        REPLICATION_CONFIG rcFrom,
                                        REPLICATION_CONFIG rcNetwork = null
                                        )
        {
            string replConfRepModelInfo = string.Format("Контрагент: {0}, код: {1}, модель: {2}", rcFrom.CONTRACTOR_NAME, rcFrom.GLOBAL_CODE, replModel);
            string replLogEvent = "c#:ReceiveSessions:REPLICATION_CONFIG" + (rcNetwork == null ? "" : " (network)");
            long replLogChainId = ReplLog.ToDb.ReplTrace(0, Guid.Empty, replLogEvent, "INFO", "BEGIN", replConfRepModelInfo);

            try
            {
                localRep.LoadNewSessions(this, replModel, rcFrom, rcNetwork);
                ReplLog.ToDb.ReplTrace(replLogChainId, Guid.Empty, replLogEvent, "INFO", "END", "");
            }
            catch (AbortReplicationException)
            {
                throw;
            }
            catch (Exception e)
            {
                string exMsg = string.Format("Прервана загрузка сессий от [{0} / {1} / {2}], ошибка: [{3}]",
                                             rcFrom.CONTRACTOR_NAME, rcFrom.GLOBAL_CODE, replModel, e.Message);
                ReplicationUtils.WriteLog(exMsg);
                ReplLog.ToDb.ReplError(replLogChainId, Guid.Empty, replLogEvent, "ERROR", "CATCH", exMsg);
            }
        }

        /// <summary>
        /// Top-level import of incoming sessions. Before any loading it clears the identity map and
        /// the replication log. When the system option asks for it, it also turns on skipping of
        /// the work-period check. Contractor and model filtering works as in ImportRespSessions.
        /// </summary>
        public void ReceiveSessions(EReplicationModel replModel, string repConfGlobalCode = null)
        {
            string msg = "Загрузка сессий" + (string.IsNullOrEmpty(repConfGlobalCode) ? "" : string.Format(" от участника репликации {0}", repConfGlobalCode));
            ReplicationUtils.WriteLog(msg);
            long replLogChainId = ReplLog.ToDb.ReplTrace(0, Guid.Empty, "c#:ReceiveSessions", "INFO", "BEGIN", msg);
            // The identity map is cleared before the first session is read, so nothing left over
            // from an earlier run carries into this one.
            IdentityMapClear();
            ReplLog.ToDb.ReplClear();
            CONTEXT_SET_SKIP_WORK_PERIOD_CHK_Enable();

            REPLICATION_CONFIG_BL replConfigBl = new REPLICATION_CONFIG_BL();
            List<REPLICATION_CONFIG> rcList = replConfigBl.ListActiveAndNotSelf(repConfGlobalCode);
            List<REPLICATION_CONFIG> rcListNetwork = replConfigBl.ListActiveAndNotSelfNetwork(repConfGlobalCode);
            REPLICATION_CONFIG self = replConfigBl.LoadSelf();
            REPLICATION_CONFIG center = replConfigBl.LoadCenter();

            LocalRepository localRep = new LocalRepository(self, ShowWinForm);

            // Разделение потоков сессий (изолирование и не блокирование друг-друга)!
            // Поэтому порядок загрузки задан жестко!
            // Сначала загрузка сессий для всех (без network основных контрагентов)
            // Потом для central (из network сети центрального контрагента)

            try
            {

                // Within a direct contractor the order is DCT_FOR_ALL, DCT, DOC, then REST. REST
                // is loaded only when the config's IsImportRest is set, even if REST was asked for
                // explicitly.
                foreach (var rc in rcList)
                {
                    if (rc.ID_REPLICATION_NETWORK == Guid.Empty)
                    {
                        var replConfig = replConfigBl.Load(rc.ID_REPLICATION_CONFIG, false);

                        // replModel == 0 is the same test as default(EReplicationModel) used
                        // elsewhere: zero means all models.
                        if (replModel == 0 || replModel == EReplicationModel.DCT_FOR_ALL)
                                ReceiveSessionsInternal(localRep, EReplicationModel.DCT_FOR_ALL, replConfig);

                        if (replModel == 0 || replModel == EReplicationModel.DCT)
                                ReceiveSessionsInternal(localRep, EReplicationModel.DCT, replConfig);

                        if (replModel == 0 || replModel == EReplicationModel.DOC)
                            ReceiveSessionsInternal(localRep, EReplicationModel.DOC, replConfig);

                        if (replModel == 0 || replModel == EReplicationModel.REST)
                            if (replConfig.IsImportRest)
                                ReceiveSessionsInternal(localRep, EReplicationModel.REST, replConfig);
                    }
                    
                }

                // Network sessions are read only when the database option for the replication
                // network is on. They always come from the center config.
                if (IsUseReplicationNetwork())
                {
                    foreach (var rcNetwork in rcListNetwork)
                    {
                        var replConfigNetwork = replConfigBl.Load(rcNetwork.ID_REPLICATION_CONFIG, false);

                        if (replModel == 0 || replModel == EReplicationModel.DCT)
                            ReceiveSessionsInternal(localRep, EReplicationModel.DCT, center, replConfigNetwork);

                        if (replModel == 0 || replModel == EReplicationModel.DOC)
                            ReceiveSessionsInternal(localRep, EReplicationModel.DOC, center, replConfigNetwork);
                    }
                }

                // Resets the work-period context flag. This line runs only when the loops finish
                // without an exception, because it sits in the try and not in the finally.
                CONTEXT_SET_SKIP_WORK_PERIOD_CHK_Disable();
            }
            finally
            {
                // The finally block runs whether loading succeeded, failed or was aborted.
                ReplLog.ToDb.ReplTrace(replLogChainId, Guid.Empty, "c#:ReceiveSessions", "INFO", "FINNALY", "");

                EsGoodsCollapseEx(); //после загрузки пытаемся сразу свернуть

                // Warnings use the self config's ErrorSettings, which were loaded before the try.
                ReplicationWarning.Send(self.ErrorSettings);

                ReplLog.ToDb.ReplTrace(replLogChainId, Guid.Empty, "c#:ReceiveSessions", "INFO", "END", "");
            }
        }

        /// <summary>
        /// Finalises an imported session in the database, then appends the matching EXEC text to
        /// the session's import-process file. Errors are traced and rethrown. LoadSessionAuto calls
        /// this from its finally block, so a failure here becomes that method's exception.
        /// </summary>
        private void ImportSessionEnd(Guid sessionId)
        {
            long replLogChainId = ReplLog.ToDb.ReplTrace(0, sessionId, "c#:Replication_BL:ImportSessionEnd", "INFO", "BEGIN", "");
            try
            {
                using (SqlCommandEx sc = new SqlCommandEx("REPL_SESSION_IMPORT_END", ReplicationConnection.Connection))
                {
                    sc.CommandType = CommandType.StoredProcedure;
                    sc.AddParameterIn("@ID_SESSION", SqlDbType.UniqueIdentifier, sessionId);
                    sc.ExecuteNonQuery();
                }

                UtilsEx.SaveImportProcessToFile(sessionId, string.Format("EXEC REPL_SESSION_IMPORT_END '{0}'", sessionId), false);

                ReplLog.ToDb.ReplTrace(replLogChainId, sessionId, "c#:Replication_BL:ImportSessionEnd", "INFO", "END", "");
            }
            catch(Exception e)
            {
                ReplLog.ToDb.ReplError(replLogChainId, sessionId, "c#:Replication_BL:ImportSessionEnd", "ERROR", "CATCH", e.Message);
                throw;
            }
        }

        /// <summary>
        /// Runs the pre-import procedure for a session with no catch. In LoadSessionAuto an
        /// exception here becomes an ImportedErr state tagged with the current step name.
        /// </summary>
        private void ImportSessionPreImportProc(Guid sessionId, XmlNode respRoot)
        {
            using (SqlCommandEx sc = new SqlCommandEx("REPL_SESSION_IMPORT_PRE_IMPORT_PROC", ReplicationConnection.Connection))
            {
                sc.CommandType = CommandType.StoredProcedure;
                sc.AddParameterIn("@ID_SESSION", SqlDbType.UniqueIdentifier, sessionId);
                sc.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Non-throwing variant. A failure is reported through preProcHasError and errorMsg. An ERR
        /// row is added to respRoot when both a session id and a response root exist. Pause sits in
        /// finally, so it runs on success and on failure.
        /// </summary>
        private void ImportSessionPreImportProc(Guid sessionId, XmlNode respRoot, out bool preProcHasError, out string errorMsg)
        {
            OperationPause.StartOperation();

            preProcHasError = false;
            errorMsg = null;
            using (SqlCommandEx sc = new SqlCommandEx("REPL_SESSION_IMPORT_PRE_IMPORT_PROC", ReplicationConnection.Connection))
            {
                try
                {
                    sc.CommandType = CommandType.StoredProcedure;
                    sc.AddParameterIn("@ID_SESSION", SqlDbType.UniqueIdentifier, sessionId);
                    sc.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    preProcHasError = true;
                    errorMsg = e.Message;

                    if (sessionId != Guid.Empty && respRoot != null)
                        AddRowToResponse(respRoot, sessionId, "ERR", e.Message, e.ToString());
                }
                finally
                {
                    OperationPause.Pause(6, sessionId);
                }
            }
        }

        /// <summary>
        /// Imports one packed session file and returns ImportedOk or ImportedErr. sessionId stays
        /// Guid.Empty if the failure happens before ImportSessionBegin. ERR and RESP rows are added
        /// to rootResp for the caller to pack. With IsIncNextSessionNumber false the expected next
        /// session number is left alone, as LoadSessionFromFile requires.
        /// </summary>
        public EReplicationSessionStateIn LoadSessionAuto(
                                                            string fileName,
                                                            EReplicationModel model,
                                                            REPLICATION_CONFIG rcFrom,
                                                            REPLICATION_CONFIG rcNetwork,
                                                            XmlNode rootResp,
                                                            out Guid sessionId,
                                                            bool IsIncNextSessionNumber = true 
                                                            )
        {
            // Starts as an error, so any path that does not reach the success step reports
            // ImportedErr.
            EReplicationSessionStateIn res = EReplicationSessionStateIn.ImportedErr;
            // replLogMessage1 always names the step in progress, and the catch block quotes it, so
            // the error text says which step failed. Update it before each new step.
            string replLogMessage1 = "Подготовка загрузки сессии.";
            long replLogNode = ReplLog.ToDb.ReplTrace(0, Guid.Empty, "c#:LoadSessionAuto", "INFO", "BEGIN+STEP", replLogMessage1);
            sessionId = Guid.Empty;

            // The working folder is derived from the archive name and removed in finally by
            // ClearingOfTempData.
            string workDir = ReplicationUtils.PrepareWorkingFolder(fileName);

            IMPORT_TABLE_BL importTableBl = new IMPORT_TABLE_BL();

            OperationPause.StartOperation();

            try  //внешний: с очисткой папок и таблиц временных
            {
                Stopwatch watchFile = new Stopwatch();
                StringBuilder strFile = new StringBuilder();

                replLogMessage1 = "Распаковка Архива в локальную папку.";
                long replLogChainId = ReplLog.ToDb.ReplTrace(0, Guid.Empty, "c#:UnPackFolder", "INFO", "BEGIN", replLogMessage1);
                ReplicationUtils.UnPackFolder(fileName, workDir);

                ReplLog.ToDb.ReplTrace(replLogChainId, Guid.Empty, "c#:UnPackFolder", "INFO", "END", replLogMessage1);

                replLogMessage1 = "Загрузка манифеста.";
                replLogChainId = ReplLog.ToDb.ReplTrace(0, Guid.Empty, "c#:Manifest.Load", "INFO", "BEGIN", replLogMessage1);

                string fileNameManifest = Path.Combine(workDir, "manifest.xml");
                Manifest m = new Manifest(EReplicationType.General);
                m.Load(fileNameManifest);   // в процессе работы получаем список файлов для загрузки

                // The file exchanger is keyed on the sending config. Later it handles each
                // imported item's extra files through DoImport.
                ReplicationLib.Client.ReplicationFileExchanger rfeClient = new ReplicationLib.Client.ReplicationFileExchanger(rcFrom);
                ReplLog.ToDb.ReplTrace(replLogChainId, Guid.Empty, "c#:Manifest.Load", "INFO", "END", replLogMessage1);

                replLogMessage1 = "Создание временных таблиц";
                replLogChainId = ReplLog.ToDb.ReplTrace(0, Guid.Empty, "c#:ExecutePreImportScript", "INFO", "BEGIN", replLogMessage1);
                // This runs before ImportSessionBegin, so it receives the still-empty sessionId.
                // The objects it creates stay on the shared connection for the staging and import
                // passes below.
                ExecutePreImportScript(sessionId);
                ReplLog.ToDb.ReplTrace(replLogChainId, Guid.Empty, "c#:ExecutePreImportScript", "INFO", "END", replLogMessage1);

                replLogMessage1 = "Подготовка загружаемой сессии.";
                replLogChainId = ReplLog.ToDb.ReplTrace(0, Guid.Empty, "c#:ImportSessionBegin", "INFO", "BEGIN", replLogMessage1);
                // Reads replication_session.xml (required) and replication_session_item.xml
                // (optional) from the unpacked folder, and throws if the database returns no id.
                // From here on sessionId is set, which lets the catch and finally blocks record
                // the state and finalise the session.
                sessionId = ImportSessionBegin(workDir, ELoadSessionMode.Auto, rcFrom, rcNetwork);

                ReplLog.ToDb.ReplTrace(replLogChainId, sessionId, "c#:ImportSessionBegin", "INFO", "END", replLogMessage1);

                // From here on the session's log rows belong to a real session id.
                ReplSessionLogSave(sessionId, "INFO", "Начало импорта данных сессии");

                replLogMessage1 = "Загрузка данных из ХМЛ во временные таблицы";
                replLogChainId = ReplLog.ToDb.ReplTrace(0, sessionId, "c#:LoadFile", "INFO", "BEGIN", replLogMessage1);
                
                
                {
                    // счетчики времени работы
                    strFile.Clear();
                    // First pass: each manifest item that IMPORT_TABLE_BL allows for this model,
                    // sender and network is staged from its XML file through its load-data
                    // procedure, 500 rows at a time. Per-table durations in milliseconds go into
                    // strFile for the END trace, one line per table.
                    foreach (ManifestItem item in m.ManifestItems)
                    {
                        if (importTableBl.IsCanImport(model, rcFrom, rcNetwork, item, sessionId) == true)
                        {
                            replLogMessage1 = string.Format("Загрузка данных из {0}.ХМЛ во временную таблицу", item.TableName);
                            // The file name is rebuilt from TABLE_NAME, not taken from the
                            // manifest FILE_NAME: an item GOODS reads GOODS.xml from the work
                            // folder.
                            string fullFileName = Path.Combine(workDir, item.TableName + ".xml");
                            watchFile.Restart();
                            LoadFile(fullFileName, item, sessionId, m.ReplicationVersion, Guid.Empty);
                            watchFile.Stop();
                            strFile.AppendFormat("{0} Duration {1}\n", item.TableName, watchFile.ElapsedMilliseconds);
                        }
                    }

                    ReplLog.ToDb.ReplTrace(replLogChainId, sessionId, "c#:LoadFile", "INFO", "END", strFile.ToString());
                }


                replLogMessage1 = "Запуск процедур перед импортом";
                replLogChainId = ReplLog.ToDb.ReplTrace(0, sessionId, "c#:ImportSessionPreImportProc", "INFO", "BEGIN", replLogMessage1);

                // Runs once, after all staging and before any table import. This overload throws,
                // so a failure stops the whole file.
                ImportSessionPreImportProc(sessionId, rootResp);

                ReplLog.ToDb.ReplTrace(replLogChainId, sessionId, "c#:ImportSessionPreImportProc", "INFO", "END", replLogMessage1);

                replLogMessage1 = "Проход настоящего импорта";
                replLogChainId = ReplLog.ToDb.ReplTrace(0, sessionId, "c#:ImportTable+DoImport", "INFO", "BEGIN", replLogMessage1);

                // счетчики времени работы
                strFile.Clear();

                List<string> tables4skip = new List<string>(2);
                tables4skip.Add("REPLICATION_SESSION");
                tables4skip.Add("REPLICATION_SESSION_ITEM");

                // Second pass over the same items with the same IsCanImport filter. It runs each
                // item's import procedure with the manifest's replication version, then lets the
                // exchanger process the item's files. strFile gets lines like "GOODS Duration
                // 120/15": the import time, then the DoImport time.
                foreach (ManifestItem item in m.ManifestItems)
                {
                    if (importTableBl.IsCanImport(model, rcFrom, rcNetwork, item, sessionId) == true)
                    {
                        replLogMessage1 = string.Format("Запуск процедуры: {0}", item.ImportProcName);

                        watchFile.Restart();
                        ImportTable(sessionId, m.ReplicationVersion, item.ImportProcName, ReplicationConnection.Connection, rootResp);
                        watchFile.Stop();
                        strFile.AppendFormat("{0} Duration {1}/", item.TableName, watchFile.ElapsedMilliseconds);

                        watchFile.Restart();
                        rfeClient.DoImport(item, workDir, false, true);
                        watchFile.Stop();
                        strFile.AppendFormat("{0}\n", watchFile.ElapsedMilliseconds);
                    }
                }

                ReplLog.ToDb.ReplTrace(replLogChainId, sessionId, "c#:ImportTable+DoImport", "INFO", "END", strFile.ToString());

                replLogMessage1 = "Добавление в ответ списка объектов, по которым были переданы права.";
                replLogChainId = ReplLog.ToDb.ReplTrace(0, sessionId, "c#:AddTransferredObjectsInResponse", "INFO", "BEGIN", replLogMessage1);
                // Reads the session-local owner-transfer temp table, which must exist on the
                // shared connection by now. Each of its rows becomes an OWNER_TRANSFER node in the
                // response.
                AddTransferredObjectsInResponse(sessionId, rootResp);

                ReplLog.ToDb.ReplTrace(replLogChainId, sessionId, "c#:AddTransferredObjectsInResponse", "INFO", "END", replLogMessage1);

                // Only REST files are recorded by name; IsRestFileLoaded checks that record later.
                if (model == EReplicationModel.REST)
                {
                    replLogMessage1 = "Сохранение имени файла репликации.(REST)";
                    replLogChainId = ReplLog.ToDb.ReplTrace(0, sessionId, "c#:RestFileLoaded", "INFO", "BEGIN", replLogMessage1);
                    RestFileLoaded(fileName, sessionId);

                    ReplLog.ToDb.ReplTrace(replLogChainId, sessionId, "c#:RestFileLoaded", "INFO", "END", replLogMessage1);
                }

                ReplLog.ToDb.ReplTrace(replLogNode, sessionId, "c#:LoadSessionAuto:ClearDocumentTree", "INFO", "STEP", replLogMessage1);
                // Staged data is cleared before the success state is stored. ClearingOfTempData
                // clears it again in finally.
                importTableBl.ClearDocumentTree();

                replLogMessage1 = "Загрузка выполнена удачно! Выставление статуса сессии  IMP_OK";
                ReplLog.ToDb.ReplTrace(replLogNode, sessionId, "c#:LoadSessionAuto", "INFO", "STEP", replLogMessage1);
                // ImportedOk is set and stored only after every step above has succeeded.
                res = EReplicationSessionStateIn.ImportedOk;
                SetState(sessionId, res, null, rcFrom);

                // IncNextSession itself ignores REST, so for REST this flag has no effect.
                if(IsIncNextSessionNumber)
                {
                    IncNextSession(sessionId, model);
                }

                ReplSessionLogSave(sessionId, "INFO", "Конец импорта данных сессии");

            }
            catch (Exception ex)
            {
                // Any exception from unpacking, the manifest, staging or import ends up here. It
                // is logged and added to the response as ERR with the full exception text. It is
                // stored as the session state only if a session id already exists.
                res = EReplicationSessionStateIn.ImportedErr;
                string errorMessage = string.Format("При загрузке файла:{0} на шаге: ({1}) возникла ошибка: {2}", Path.GetFileName(fileName), replLogMessage1, ex.Message);
                
                ReplicationUtils.WriteLog(errorMessage);
                ReplLog.ToDb.ReplError(replLogNode, sessionId, "c#:LoadSessionAuto", "ERROR", "CATCH", errorMessage);

                AddRowToResponse(rootResp, sessionId, "ERR", errorMessage, ex.ToString());
                if (sessionId != Guid.Empty)
                {
                    SetState(sessionId, res, ex.Message, rcFrom);
                }
            }
            finally
            {
                replLogMessage1 = "Финализация сессии, свертка, ...";
                ReplLog.ToDb.ReplTrace(replLogNode, sessionId, "c#:LoadSessionAuto", "INFO", "FINALLY", replLogMessage1);

                // Finalisation needs a session row, so a failure before ImportSessionBegin skips
                // it. Otherwise, on success or failure alike, the session is ended, a RESP row
                // naming the mode and the file is added, and document changes are closed.
                // ImportSessionEnd rethrows, so a failure there leaves the method before the
                // cleanup below.
                if (sessionId != Guid.Empty)
                {
                    ImportSessionEnd(sessionId);
                    AddRowToResponse(rootResp, sessionId, "RESP", string.Format("{0}, {1}", ELoadSessionMode.Auto, fileName), null);
                    CHANGE_DOCUMENTS_BL.Instance.ChangeDocumentsEnd(sessionId);
                    ReplSessionLogSave(sessionId, "INFO", "Конец обработки сессии.");
                }

                replLogMessage1 = "Очистка папок и временных таблиц.";
                ReplLog.ToDb.ReplTrace(replLogNode, sessionId, "c#:LoadSessionAuto", "INFO", "STEP in FINALLY", replLogMessage1);
                // Cleanup swallows its own errors, so a locked file or folder cannot change the
                // result.
                ClearingOfTempData(workDir, importTableBl);
            }

            ReplLog.ToDb.ReplTrace(replLogNode, sessionId, "c#:LoadSessionAuto", "INFO", "END", "");
           
            // Holds ImportedOk only if the success branch completed, otherwise ImportedErr.
            return res;

        }

        /// <summary>
        /// Removes staged data, then every file in the working folder, then the folder itself.
        /// Errors are only traced, never thrown.
        /// </summary>
        private void ClearingOfTempData(string workDir, IMPORT_TABLE_BL importTable)
        {
            try
            {
                // очищаем временные таблицы
                importTable.ClearDocumentTree();
                // убираем все файлы из рабочей папки
                ralraRex.MetaData.Core.Utils.ClearFolder(workDir);
                // удаляем рабочую папку
                Directory.Delete(workDir, true);
            }
            catch (Exception ex)
            {
                ReplLog.ToDb.ReplError(0, Guid.Empty, "c#:ClearingOfTempData", "INFO", "CATCH", ex.ToString());
            }
        }

        /// <summary>
        /// Returns TABLE_NAME for every document type with OWNER_TRANSFER = 1, in query order. The
        /// list is empty when none match.
        /// </summary>
        private List<string> getOwnerTransferEnabledObjects()
        {
            var ownerTransferEnabledObjects = new List<string>();

            string sql = @"SELECT TABLE_NAME FROM MV_REPLICATION_DOCUMENT_TYPE WHERE OWNER_TRANSFER = 1";
            
            SqlDataAdapter da = new SqlDataAdapter(sql, ReplicationConnection.Connection);
            DataTable dtOwnerTransfer = new DataTable();
            da.Fill(dtOwnerTransfer);
            foreach (DataRow drOwnerTransfer in dtOwnerTransfer.Rows)
            {
                ownerTransferEnabledObjects.Add(drOwnerTransfer.GetString("TABLE_NAME"));
            }

            return ownerTransferEnabledObjects;
        }

        /// <summary>
        /// Runs a table's owner-transfer procedure for one session. Failures are reported through
        /// the out parameters and, when a session id and response root exist, as an ERR row; they
        /// are not thrown.
        /// </summary>
        private void TransferOwner(Guid sessionId, string transferProcName, bool rowOwnerModeIsActive, SqlConnection conn, XmlNode respRoot, out bool itemLoadHasError, out string errorMsg)
        {
            itemLoadHasError = false;
            errorMsg = null;

            // The procedure takes the mode as an int, hence the explicit mapping of true to 1 and
            // false to 0.
            int rowOwnerModeIsActiveVar;
            if (rowOwnerModeIsActive == true)
                rowOwnerModeIsActiveVar = 1;
            else
                rowOwnerModeIsActiveVar = 0;

            try
            {
                using (SqlCommandEx sc = new SqlCommandEx(transferProcName, conn))
                {
                    sc.CommandType = CommandType.StoredProcedure;
                    sc.AddParameterIn("@ID_REPLICATION_SESSION", SqlDbType.UniqueIdentifier, sessionId);
                    sc.AddParameterIn("@OWNER_MODE_IS_ACTIVE", SqlDbType.Int, rowOwnerModeIsActiveVar);
                    sc.ExecuteScalar();
                }
            }
            catch (Exception e)
            {
                itemLoadHasError = true;
                errorMsg = e.Message;

                if (sessionId != Guid.Empty && respRoot != null)
                    AddRowToResponse(respRoot, sessionId, "ERR", e.Message, e.ToString());
            }
        }

        /// <summary>
        /// Copies every row of the #REPL_SESSION_OWNER_TRANSFER temp table into the response as an
        /// OWNER_TRANSFER node: global row id, session, table, old owner and new owner. A # table
        /// exists only on the connection that created it, so this works only on the connection that
        /// ran the import. An empty table adds no nodes.
        /// </summary>
        private void AddTransferredObjectsInResponse(Guid sessionId, XmlNode rootResp)
        {
            SqlDataAdapter da = new SqlDataAdapter("SELECT * FROM #REPL_SESSION_OWNER_TRANSFER", ReplicationConnection.Connection);
            DataTable dtTransfer = new DataTable();
            da.Fill(dtTransfer);

            XmlNode xmlTransferOwner;
            foreach (DataRow drTransfer in dtTransfer.Rows)
            {
                xmlTransferOwner = rootResp.AddNode("OWNER_TRANSFER");
                xmlTransferOwner.AddNode("ID_ROW_GLOBAL", drTransfer.GetGuid("ID_ROW_GLOBAL"));
                xmlTransferOwner.AddNode("ID_REPLICATION_SESSION", drTransfer.GetGuid("ID_REPLICATION_SESSION"));
                xmlTransferOwner.AddNode("ID_TABLE", drTransfer.GetInt("ID_TABLE"));
                xmlTransferOwner.AddNode("ID_ROW_OWNER_OLD", drTransfer.GetGuid("ID_ROW_OWNER_OLD"));
                xmlTransferOwner.AddNode("ID_ROW_OWNER_NEW", drTransfer.GetGuid("ID_ROW_OWNER_NEW"));
            }
        }

        /// <summary>
        /// Same copy as the overload above, but on an explicit connection, which must be the one
        /// that holds the temp table.
        /// </summary>
        private void AddTransferredObjectsInResponse(SqlConnection conn, Guid sessionId, XmlNode rootResp, out bool atoirHasError, out string errorMsg)
        {
            atoirHasError = false;
            errorMsg = null;

            SqlDataAdapter da = new SqlDataAdapter("SELECT * FROM #REPL_SESSION_OWNER_TRANSFER", conn);
            DataTable dtTransfer = new DataTable();
            da.Fill(dtTransfer);

            XmlNode xmlTransferOwner;
            foreach (DataRow drTransfer in dtTransfer.Rows)
            {
                xmlTransferOwner = rootResp.AddNode("OWNER_TRANSFER");
                xmlTransferOwner.AddNode("ID_ROW_GLOBAL", drTransfer.GetGuid("ID_ROW_GLOBAL"));
                xmlTransferOwner.AddNode("ID_REPLICATION_SESSION", drTransfer.GetGuid("ID_REPLICATION_SESSION"));
                xmlTransferOwner.AddNode("ID_TABLE", drTransfer.GetInt("ID_TABLE"));
                xmlTransferOwner.AddNode("ID_ROW_OWNER_OLD", drTransfer.GetGuid("ID_ROW_OWNER_OLD"));
                xmlTransferOwner.AddNode("ID_ROW_OWNER_NEW", drTransfer.GetGuid("ID_ROW_OWNER_NEW"));
            }
        }

        /// <summary>
        /// Creates temp objects in two steps. REPL_IMPORT_CREATE_TEMP_OBJECTS returns a SQL script
        /// as one string, and that script is then run as text on the same connection. # tables made
        /// inside a procedure are dropped when the procedure ends, while tables made by a separate
        /// text batch last for the connection's session. Both steps may run up to 7200 seconds.
        /// </summary>
        public void ExecutePreImportScript(Guid sessionId)
        {
            using (SqlCommandEx sc = new SqlCommandEx("REPL_IMPORT_CREATE_TEMP_OBJECTS", ReplicationConnection.Connection))
            {
                sc.CommandType = CommandType.StoredProcedure;
                sc.AddParameterIn("@ID_REPLICATION_SESSION", SqlDbType.UniqueIdentifier, sessionId);
                sc.SqlCommand.CommandTimeout = 7200;

                // The cast expects the procedure to return a non-null string; that string is
                // executed exactly as returned.
                string query = (string)sc.SqlCommand.ExecuteScalar();

                using (SqlCommandEx scq = new SqlCommandEx(query, ReplicationConnection.Connection))
                {
                    scq.CommandType = CommandType.Text;
                    scq.SqlCommand.CommandTimeout = 7200;
                    scq.SqlCommand.ExecuteNonQuery();
                }
            }

        }

        /// <summary>
        /// Non-throwing variant of the above on a given connection. Errors set the out values and
        /// add an ERR row when a session id and a response root are present.
        /// </summary>
        public void ExecutePreImportScript(SqlConnection conn, Guid sessionId, XmlNode respRoot, out bool preImportHasError, out string errorMsg)
        {
            preImportHasError = false;
            errorMsg = null;

            try
            {
                using (SqlCommandEx sc = new SqlCommandEx("REPL_IMPORT_CREATE_TEMP_OBJECTS", conn))
                {
                    sc.CommandType = CommandType.StoredProcedure;
                    sc.AddParameterIn("@ID_REPLICATION_SESSION", SqlDbType.UniqueIdentifier, sessionId);
                    sc.SqlCommand.CommandTimeout = 7200;
                    string query = (string)sc.SqlCommand.ExecuteScalar();
                    using (SqlCommandEx scq = new SqlCommandEx(query, conn))
                    {
                        scq.CommandType = CommandType.Text;
                        scq.SqlCommand.CommandTimeout = 7200;
                        scq.SqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                preImportHasError = true;
                errorMsg = e.Message;

                if (sessionId != Guid.Empty && respRoot != null)
                    AddRowToResponse(respRoot, sessionId, "ERR", e.Message, e.ToString());
            }
        }
         
        /// <summary>
        /// Advances the next expected session number for the session's sender. REST sessions never
        /// advance it.
        /// </summary>
        public void IncNextSession(Guid aSessionId, EReplicationModel aReplModel)
        {
            if (aReplModel == EReplicationModel.REST)
                return;

            ReplicationConnection.ExecuteNonQuery(string.Format("EXEC REPL_SESSION_INC_BySessionId '{0}'", aSessionId));
        }

        /// <summary>
        /// Advances the number by contractor, model and direction. Only direction goes through
        /// SqlString; the Guid and the enum text are inserted as they are.
        /// </summary>
        public void IncNextSession(Guid contractorId, EReplicationModel replModel, string direction)
        {
            ReplicationConnection.ExecuteNonQuery(string.Format("EXEC REPL_SESSION_INC '{0}', '{1}', '{2}'", contractorId, replModel.ToString(), ralraRex.MetaData.Core.Utils.SqlString(direction)));
        }

        /// <summary>
        /// The number is passed as a quoted string argument: 17 becomes '17'.
        /// </summary>
        public void ReplSetLastExportSessionDctForAll(int sessionNumber)
        {
            ReplicationConnection.ExecuteNonQuery(string.Format("EXEC REPL_SET_LAST_EXPORT_SESSION_DCT_FOR_ALL '{0}'", sessionNumber));
        }

        /// <summary>
        /// Sets SessionStateOut on the caller's object first, so that object shows the new state
        /// too. Then the resulting SESSION_STATE text is stored with an empty contractor id.
        /// </summary>
        public void SetState(REPLICATION_SESSION session, EReplicationSessionStateOut sessionState, string message)
        {
            session.SessionStateOut = sessionState;
            SetState(session.ID_REPLICATION_SESSION, session.SESSION_STATE, message, Guid.Empty);
        }

        /// <summary>
        /// A throwaway REPLICATION_SESSION turns the enum into the SESSION_STATE string that the
        /// procedure expects.
        /// </summary>
        public void SetState(Guid sessionId, EReplicationSessionStateIn sessionState, string message, Guid contractorId)
        {
            REPLICATION_SESSION session = new REPLICATION_SESSION();
            session.SessionStateIn = sessionState;
            SetState(sessionId, session.SESSION_STATE, message, contractorId);
        }

        /// <summary>
        /// Same as the Guid overload, with the contractor taken from rcFrom.ID_CONTRACTOR_GLOBAL,
        /// so rcFrom must not be null.
        /// </summary>
        public void SetState(Guid sessionId, EReplicationSessionStateIn sessionState, string message, REPLICATION_CONFIG rcFrom)
        {
            REPLICATION_SESSION session = new REPLICATION_SESSION();
            session.SessionStateIn = sessionState;
            SetState(sessionId, session.SESSION_STATE, message, rcFrom.ID_CONTRACTOR_GLOBAL);
        }


        /// <summary>
        /// Stores an outgoing state with an empty message and Guid.Empty as the contractor.
        /// </summary>
        public void SetState(Guid sessionId, EReplicationSessionStateOut sessionState)
        {
            REPLICATION_SESSION session = new REPLICATION_SESSION();
            session.SessionStateOut = sessionState;
            SetState(sessionId, session.SESSION_STATE, string.Empty, Guid.Empty);
        }

        /// <summary>
        /// Every SetState overload ends here. Only message is passed through SqlString; the id,
        /// contractor and state text are formatted straight into the statement. For example,
        /// message ok gives REPL_SESSION_SET_STATE followed by the quoted id, contractor, state and
        /// 'ok'.
        /// </summary>
        private void SetState(Guid sessionId, string sessionState, string message, Guid contractorId)
        {
            message = ralraRex.MetaData.Core.Utils.SqlString(message);
            string sql = string.Format("REPL_SESSION_SET_STATE '{0}', '{1}', '{2}', '{3}'", sessionId, contractorId, sessionState, message);
            ReplicationConnection.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Writes doc as indented XML into path, with the extension forced to .xml: manifest
        /// becomes manifest.xml and GOODS.DAT becomes GOODS.xml. An existing file with that name is
        /// overwritten. A null encoding makes XmlTextWriter write UTF-8.
        /// </summary>
        public void SaveXml(XmlDocument doc, string path, string fileName)
        {
            fileName = Path.Combine(path, Path.ChangeExtension(fileName, "xml"));
            using (XmlTextWriter writer = new XmlTextWriter(fileName, null))
            {
                writer.Formatting = Formatting.Indented;
                doc.Save(writer);
                writer.Close();
            }
        }

        /// <summary>
        /// Turns an outgoing session's data into a packed archive and returns its full path in
        /// ExportTempDir. The root document becomes manifest.xml: a HEADER with session id, number,
        /// replication version, sender and recipient, plus one ROW per exported table. Each
        /// non-empty table also gets its own XML file. LoadSessionAuto on the receiving side reads
        /// this layout. With snapshot set, every table must name a file and an import procedure, or
        /// the export throws.
        /// </summary>
        public string PrepareSession(IReplicationSessionDataSetExport rsdse, REPLICATION_SESSION session, bool snapshot)
        {
            long nodeLogNumber = ReplLog.ToDb.ReplTrace(0, session.ID_REPLICATION_SESSION, "c#:Replication_BL.PrepareSession", "INFO", "BEGIN", "");
            StringBuilder sb = new StringBuilder();
            sb.Append("Начало.");
            try
            {
                int tableCounter = 0;
                XmlDocument doc = new XmlDocument();
                XmlNode xml = doc.AddNode("XML");   
                XmlNode header = xml.AddNode("HEADER");
                header.AddNode("ID_SESSION", session.ID_REPLICATION_SESSION);
                header.AddNode("SESSION_NUMBER", (long)session.SESSION_NUMBER);
                header.AddNode("REPLICATION_VERSION", ReplicationVersion());//Версия репликации
                header.AddNode("CONTRACTOR_FROM_GLOBAL_CODE", ReplicationUtils.ContractorFromGlobalCode(session));
                header.AddNode("ID_CONTRACTOR_FROM_GLOBAL", session.ID_CONTRACTOR_FROM_GLOBAL);
                header.AddNode("REPLICATION_MODEL", session.REPLICATION_MODEL);

                // DCT_FOR_ALL and REST sessions have no single recipient, so the header says ALL
                // with an empty Guid. Every other model names the recipient's code and global id.
                if (session.REPLICATION_MODEL == EReplicationModel.DCT_FOR_ALL.ToString() ||
                    session.REPLICATION_MODEL == EReplicationModel.REST.ToString()
                    )
                {
                    header.AddNode("CONTRACTOR_TO_GLOBAL_CODE", "ALL");
                    header.AddNode("ID_CONTRACTOR_TO_GLOBAL", Guid.Empty.ToString());
                }
                else
                {
                    header.AddNode("CONTRACTOR_TO_GLOBAL_CODE", ReplicationUtils.ContractorToGlobalCode(session));
                    header.AddNode("ID_CONTRACTOR_TO_GLOBAL", session.ID_CONTRACTOR_TO_GLOBAL);
                }

                // Экземпляр класс транспорта для формирования информации в ответ и 
                // упаковки файла
                ReplicationLib.Client.ReplicationFileExchanger rfeClient = null;
                // DOC sessions key the file exchanger on the recipient; all other models key it on
                // the sender.
                if (session.REPLICATION_MODEL == EReplicationModel.DOC.ToString())
                {
                    rfeClient = new ReplicationLib.Client.ReplicationFileExchanger(session.ID_CONTRACTOR_TO_GLOBAL);
                }
                else
                {
                    rfeClient = new ReplicationLib.Client.ReplicationFileExchanger(session.ID_CONTRACTOR_FROM_GLOBAL);
                }

                // A fresh, uniquely named export folder. The inner finally always deletes it,
                // whether packing succeeds or not.
                string workDir = ReplicationUtils.WorkFolderExportUniqueName(true);  // Рабочая папка
                sb.Append(string.Format("\nworkDir={0}", workDir));
                try
                {
                    // rsdse yields datasets, and each dataset yields pairs: a one-row info table
                    // describing the next data table. A dataset can hold many pairs, and every
                    // pair is handled the same way.
                    while (rsdse.GetNextDs())
                    {
                        sb.Append(string.Format("\nds.Tables.Count={0}", rsdse.GetTableCount()));
                        while (rsdse.GetNextTablePaire())
                        {
                            DataTable dt = rsdse.GetTableData();
                            DataTable dtInfo = rsdse.GetTableInfo();

                            // The info table must have exactly one row. Any other count stops the
                            // whole export with an exception naming the table counter and the
                            // first column.
                            if (dtInfo.Rows.Count != 1)
                            {
                                string info = string.Format("Таблица № {0}, колонка {1}", tableCounter, dtInfo.Columns[0].ColumnName);
                                throw new Exception("Ожидается заголовок таблицы. " + info);
                            }

                            // A table with no rows produces neither a file nor a manifest row.
                            if (dt.Rows.Count == 0)
                                continue;

                            string fileName = null;
                            string importProcName = null;
                            string loadDataProcName = null;
                            bool skipCanImport = false;

                            // All names are upper-cased, so manifest entries and file names always
                            // come out in upper case: goods becomes GOODS.
                            string tableName = dtInfo.Rows[0].GetString("TABLE_NAME").ToUpper();
                            if (string.IsNullOrEmpty(tableName))
                                throw new Exception("Не указано имя таблицы");
                            string rowCount = dtInfo.Rows[0].GetString("ROWCOUNT").ToUpper(); // информация только для заголовка
                            fileName = dtInfo.Rows[0].GetString("FILE_NAME").ToUpper();
                            if (!string.IsNullOrEmpty(dtInfo.Rows[0].GetString("IMPORT_PROCEDURE")))
                                importProcName = dtInfo.Rows[0].GetString("IMPORT_PROCEDURE").ToUpper();
                            if (!string.IsNullOrEmpty(dtInfo.Rows[0].GetString("LOAD_DATA_PROCEDURE")))
                                loadDataProcName = dtInfo.Rows[0].GetString("LOAD_DATA_PROCEDURE").ToUpper();
                            // SKIP_CAN_IMPORT is copied into the manifest row unchanged.
                            skipCanImport = dtInfo.Rows[0].GetBool("SKIP_CAN_IMPORT");
                            if (snapshot)
                            {
                                if (string.IsNullOrEmpty(fileName))
                                    throw new Exception("Не указано имя файла для таблицы " + tableName);
                                if (string.IsNullOrEmpty(importProcName))
                                    throw new Exception("Не указано имя процедуры для импорта таблицы " + tableName);
                            }

                            XmlDocument docTable = new XmlDocument();
                            XmlNode xmlTable = docTable.AddNode("XML");
                            XmlNode xmlTableHeader = xmlTable.AddNode("HEADER");
                            xmlTableHeader.AddNode("TABLE_NAME", tableName);
                            xmlTableHeader.AddNode("ID_SESSION", session.ID_REPLICATION_SESSION);
                            // Each table file holds XML, then a HEADER with TABLE_NAME and
                            // ID_SESSION, then an element named after the table that carries its
                            // rows.
                            XmlNode xmlTableRows = xmlTable.AddNode(tableName);
                            ReplicationUtils.AddTableToXml(xmlTableRows, dt);
                            sb.Append(string.Format("\nSaveXml({0})", fileName));
                            OperationPause.StartOperation();
                            // Pause gets the session id and table name, so slow writes can be
                            // traced per table.
                            SaveXml(docTable, workDir, fileName);
                            OperationPause.Pause(15, session.ID_REPLICATION_SESSION, tableName);


                            // The session header and item tables are written as files but kept out
                            // of the manifest. The importer reads them by file name in
                            // ImportSessionBegin, not through its manifest loops.
                            if (tableName.ToUpper() != "REPLICATION_SESSION" && tableName.ToUpper() != "REPLICATION_SESSION_ITEM")
                            {
                                // Добавляем информацию о пакете в Манифест
                                XmlNode xmlItem = xml.AddNode("ROW");
                                xmlItem.AddNode("TABLE_NAME", tableName);
                                xmlItem.AddNode("FILE_NAME", fileName);
                                // An empty or missing procedure name stays null here, so the node
                                // is written with that null value.
                                xmlItem.AddNode("LOAD_DATA_PROCEDURE", loadDataProcName);
                                xmlItem.AddNode("IMPORT_PROCEDURE", importProcName);
                                xmlItem.AddNode("ROWCOUNT", rowCount);
                                xmlItem.AddNode("SKIP_CAN_IMPORT", skipCanImport);

                                // Формирование отчета
                                rfeClient.DoExport(xmlItem, workDir, tableName, dt, ShowWinForm);
                            }
                        } 
                    }
                    sb.Append(string.Format("\nSaveXml(manifest)"));
                    SaveXml(doc, workDir, "manifest");

                    // The archive name comes from the session and the snapshot flag, with its
                    // extension changed to rar.
                    string outFileName = Path.ChangeExtension(ReplicationUtils.FileNameData(session, snapshot), "rar");
                    string fileResult = Path.Combine(ReplicationUtils.ExportTempDir, outFileName);
                    // A leftover archive with the same name is made writable and deleted first, so
                    // a read-only copy cannot block packing.
                    if (File.Exists(fileResult))
                    {
                        //Снимаем атрибут Read Only
                        File.SetAttributes(fileResult, FileAttributes.Normal);
                        File.Delete(fileResult);
                    }

                    sb.Append(string.Format("\nPackFolder({0})", fileResult));
                    OperationPause.StartOperation();
                    // The whole work folder, including manifest.xml, goes into one archive.
                    ReplicationUtils.PackFolder(workDir, fileResult);
                    OperationPause.Pause(16, session.ID_REPLICATION_SESSION);
                    ReplLog.ToDb.ReplTrace(nodeLogNumber, session.ID_REPLICATION_SESSION, "c#:Replication_BL.PrepareSession", "INFO", "END", sb.ToString());

                    return fileResult;
                }
                finally
                {
                    if (Directory.Exists(workDir))
                    {
                        //убираем все файлы из рабочей папки
                        GC.Collect();
                        ralraRex.MetaData.Core.Utils.ClearFolder(workDir);
                        //удаляем рабочую папку
                        Directory.Delete(workDir, true);
                    }

                    // On success, END is traced before this entry. On failure this entry comes
                    // first, and the outer catch then traces the step log in sb and rethrows.
                    ReplLog.ToDb.ReplTrace(nodeLogNumber, session.ID_REPLICATION_SESSION, "c#:Replication_BL.PrepareSession", "INFO", "FINALLY", "");
                }
            }
            catch(Exception exDevNet)
            {
                // sb keeps every step reached so far, so the trace shows how far the export got
                // before the exception.
                sb.Append(string.Format("Exception:{0}", exDevNet.Message));
                ReplLog.ToDb.ReplError(nodeLogNumber, session.ID_REPLICATION_SESSION, "c#:Replication_BL.PrepareSession", "INFO", "CATCH", sb.ToString());
                throw;
            }
        }


        private DataSet GetDataSet4Export(REPLICATION_SESSION session)
        {
            long nodeLogNumber = ReplLog.ToDb.ReplTrace(0, session.ID_REPLICATION_SESSION, "c#:Replication_BL.GetDataSet4Export", "INFO", "BEGIN", "REPL_SESSION_EXPORT");

            try
            {
                int i = 0;
                DataSet r = null;
                while (true)
                {
                    // A new command is built for each attempt, so parameters are never shared
                    // between tries.
                    using (SqlCommand sc = new SqlCommand("REPL_SESSION_EXPORT"))
                    {

                        OperationPause.StartOperation();
                        sc.CommandType = CommandType.StoredProcedure;
                        SqlParameter par = new SqlParameter("@ID_REPLICATION_SESSION", SqlDbType.UniqueIdentifier);
                        par.Value = session.ID_REPLICATION_SESSION;
                        sc.Parameters.Add(par);

                        SqlParameter checkparam = new SqlParameter("@CHECK_OBJECT_MODIFICATION", SqlDbType.Bit);
                        checkparam.Direction = ParameterDirection.Output;
                        sc.Parameters.Add(checkparam);
                        r = ReplicationConnection.Execute(sc);

                        // The output bit is unboxed directly, so the procedure must always set it.
                        if ((bool)checkparam.Value)
                        {
                            OperationPause.Pause(14, session.ID_REPLICATION_SESSION);
                            break;  //данные сессии не менялись в ходе экспорта - выходим
                        }
                        else
                            if (i == 2)
                            {
                                // (i + 1) turns the zero-based counter into the attempt count
                                // shown in the message.
                                throw new Exception(string.Format("\tДанные, входящие в сессию {0}, были изменены в ходе их экспорта в файл. Экспорт сессии отменен после {1} попыток.", session.SESSION_NUMBER, (i + 1).ToString()));
                            }

                        // The wait sits after the failure check, so a successful run never sleeps.
                        Thread.Sleep(5000);
                        i++;
                    }
                }

                ReplLog.ToDb.ReplTrace(nodeLogNumber, session.ID_REPLICATION_SESSION, "c#:Replication_BL.GetDataSet4Export", "INFO", "END", "REPL_SESSION_EXPORT");
                return r;
            }
            catch (Exception ecError)
            {
                ReplLog.ToDb.ReplError(nodeLogNumber, session.ID_REPLICATION_SESSION, "c#:Replication_BL.GetDataSet4Export", "INFO", "CATCH", ecError.Message);
                throw;
            }
        }

        // ==================================    EXPORT DOCUMENTS  ==================================================

        public string PrepareSession(REPLICATION_SESSION session, bool snapshot)
        {
            // Gets the data through the checked retry loop above, then wraps the DataSet so it
            // goes through the common PrepareSession path.
            DataSet ds = GetDataSet4Export(session);
            return PrepareSession(new ReplicationSessionDataSetExportSimple(ds), session, snapshot);
        }

        /// <summary>
        /// Sends one model's sessions for one config, or for everyone when rc is null. An abort is
        /// rethrown. Other errors are logged and appended to the caller's accumulators: exceptions
        /// gets a line like "EXCEPTION MESSAGE (DOC_CODE): text", and errorMessages gets a bullet
        /// with the contractor name and model description. Both start as null, and appending to
        /// null yields just the new text.
        /// </summary>
        public void SendSessionsInternal(LocalRepository localRep, EReplicationModel replModel, REPLICATION_CONFIG rc, ref string errorMessages, ref string exceptions)
        {
            string rcIsReplicationNetwork = (rc != null && rc.IsReplicationNetwork) ? " для сети" : "";
            string replConfRepModelInfo = rc == null ? "Всем" : rc.CONTRACTOR_NAME;
            string replConfRepModelGlobalCode = rc == null ? "" : rc.GLOBAL_CODE;
            string replLogEvent = string.Format("c#:localRep.SendSessions({0}) {1}", replModel, rcIsReplicationNetwork);
            long chainId = ReplLog.ToDb.ReplTrace(0, Guid.Empty, replLogEvent, "INFO", "BEGIN", replConfRepModelInfo);
            try
            {
                localRep.SendSessions(this, replModel, rc);
                ReplLog.ToDb.ReplTrace(chainId, Guid.Empty, replLogEvent, "INFO", "END", replConfRepModelInfo);
            }
            catch (AbortReplicationException)
            {
                throw;
            }
            catch (Exception e)
            {
                ReplicationUtils.WriteLog(e.Message);
                exceptions += "EXCEPTION MESSAGE (" + replModel + "_" + replConfRepModelGlobalCode + "): " + e.Message + Environment.NewLine;
                errorMessages += "* " + replConfRepModelInfo + " (" + replModel.Description() + ")" + Environment.NewLine;
                ReplLog.ToDb.ReplError(chainId, Guid.Empty, "c#:localRep.SendSessions(DOC)", "ERROR", "CATCH", e.Message);
            }
        }

        /// <summary>
        /// Sends without UI windows for the given contractor code.
        /// </summary>
        public void SendSessions(EReplicationModel replModel, string repConfGlobalCode)
        {
            SendSessions(replModel, false, repConfGlobalCode);
        }

        /// <summary>
        /// Sends to every active contractor.
        /// </summary>
        public void SendSessions(EReplicationModel replModel, bool showWinForm)
        {
            SendSessions(replModel, showWinForm, null);
        }

        /// <summary>
        /// Sends pending sessions in this order: DCT_FOR_ALL once (center only), then DCT and DOC
        /// for each contractor, then REST once if the self config exports rests. A peripheral node
        /// sends DCT to every contractor; the center sends it only to network configs. Failures are
        /// collected and reported together at the end as one exception, so one failing contractor
        /// does not stop the others.
        /// </summary>
        public void SendSessions(EReplicationModel replModel, bool showWinForm, string repConfGlobalCode)
        {
            ReplicationUtils.WriteLog("");
            ReplicationUtils.WriteLog("Выгрузка сессий");

            // Overwrites the instance setting, which affects this call and later ones.
            ShowWinForm = showWinForm;
            
            REPLICATION_CONFIG_BL replConfigBl = new REPLICATION_CONFIG_BL();
            REPLICATION_CONFIG self = replConfigBl.LoadSelf();

            List<REPLICATION_CONFIG> rcList = replConfigBl.ListActiveAndNotSelf(repConfGlobalCode);


            LocalRepository localRep = new LocalRepository(self, ShowWinForm);
            // Asked once, before the loop, so every contractor in this run sees the same answer.
            bool replConfigSelfIsCenter = ReplConfigSelfIsCenter();

            ReplLog.ToDb.ReplClear();

            string errorMessages = null;
            string exceptions = null;

            if ((replModel == default(EReplicationModel) || replModel == EReplicationModel.DCT_FOR_ALL) && replConfigSelfIsCenter)
            {
                SendSessionsInternal(localRep, EReplicationModel.DCT_FOR_ALL, null, ref errorMessages, ref exceptions);
            }
            foreach (REPLICATION_CONFIG rc in rcList)
            {
                if (replModel == default(EReplicationModel) || replModel == EReplicationModel.DCT)
                {
                    if (!replConfigSelfIsCenter || rc.IsReplicationNetwork)
                    {
                      SendSessionsInternal(localRep, EReplicationModel.DCT, rc, ref errorMessages, ref exceptions);
                    }
                }

                if (replModel == default(EReplicationModel) || replModel == EReplicationModel.DOC)
                    SendSessionsInternal(localRep, EReplicationModel.DOC, rc, ref errorMessages, ref exceptions);
            }

            if (replModel == default(EReplicationModel) || replModel == EReplicationModel.REST)
            {
                if (self.EXPORT_REST)
                    SendSessionsInternal(localRep, EReplicationModel.REST, null, ref errorMessages, ref exceptions);
            }

            // errorMessages stays null when nothing failed, so the heading is added only after at
            // least one failure.
            if (errorMessages != null)
                errorMessages = "ОШИБКА: Не удалось отправить следующие сессии:" + Environment.NewLine + errorMessages;

            if (errorMessages != null)
            {
                errorMessages += "Проверьте настройки точек доступа для отправки сессий и их доступность.";

                if (ShowWinForm)
                    MessageBox.Show(errorMessages, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);

                ReplLog.ToDb.ReplTrace(0, Guid.Empty, "c#:if(errorMessages != null)", "ERROR", "REPORT", errorMessages);
                
                // Thrown after the optional UI message and the trace, carrying all the collected
                // exception texts.
                throw new Exception("Не все сессии удалось отправить." + Environment.NewLine + exceptions);
            }
        }


        /// <summary>
        /// Sends one session by id through a LocalRepository without UI. An abort is rethrown;
        /// other errors are only logged, so the caller cannot tell that sending failed.
        /// </summary>
        public void ExportSessionsByIdReplicationSession(Guid aIdReplicationSession)
        {
            long replLogChainId = ReplLog.ToDb.ReplTrace(0, aIdReplicationSession, "c#:ExportSessionsByIdReplicationSession", "INFO", "BEGIN", "");

            try
            {
                REPLICATION_CONFIG_BL replConfigBl = new REPLICATION_CONFIG_BL();
                REPLICATION_CONFIG self = replConfigBl.LoadSelf();

                LocalRepository localRep = new LocalRepository(self, false);

                localRep.SendSessionsByIdReplicationSession(this, aIdReplicationSession);

                ReplLog.ToDb.ReplTrace(replLogChainId, aIdReplicationSession, "c#:ExportSessionsByIdReplicationSession", "INFO", "END", "");
            }
            catch (AbortReplicationException)
            {
                throw;
            }
            catch (Exception e)
            {
                ReplicationUtils.WriteLog(e.Message);
                ReplLog.ToDb.ReplError(replLogChainId, Guid.Empty, "c#:localRep.SendSessions(DOC)", "ERROR", "CATCH", e.Message);
            }
        }

        /// <summary>
        /// Looks up the config that owns the given session through REPLICATION_CONFIG_BL.
        /// </summary>
        public REPLICATION_CONFIG GetReplicationRcByIdReplicationSession(Guid aIdReplicationSession)
        {
            REPLICATION_CONFIG_BL replConfigBl = new REPLICATION_CONFIG_BL();
            return replConfigBl.LoadByIdReplicationSession(aIdReplicationSession);

        }
        
        /// <summary>
        /// Writes one message row for a session as an XML parameter, stamped with the current local
        /// time through Utils.SqlDate. Errors are written to the file log and swallowed, so session
        /// logging never interrupts an import.
        /// </summary>
        private void ReplSessionLogSave(Guid sessionId, string msgtype, string message)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlNode xml = doc.AddNode("XML");
                XmlNode xmlRow = xml.AddNode("ROW");
                xmlRow.AddNode("ID_REPLICATION_SESSION", sessionId);
                xmlRow.AddNode("MSG_TYPE", msgtype);
                xmlRow.AddNode("MESSAGE", message);
                xmlRow.AddNode("DATE_OP", Utils.SqlDate(DateTime.Now));

                // The whole XML goes in as one quoted literal, passed through SqlString first.
                ReplicationConnection.ExecuteNonQuery(string.Format("EXEC REPLICATION_SESSION_LOG_SAVE '{0}'", ralraRex.MetaData.Core.Utils.SqlString(doc.InnerXml)));
            }
            catch (Exception e)
            {
                ReplicationUtils.WriteLog(string.Format("ReplSessionLogSave {0}", e.ToString()));
            }
        }

        /// <summary>
        /// Reads the whole file as text. A missing file throws, with a message that names the file
        /// as listed in the manifest.
        /// </summary>
        public string LoadFileData(string fileName)
        {
            if (!File.Exists(fileName))
                throw new Exception(string.Format("Не найден файл {0}, указанный в манифесте", fileName));

            using (StreamReader reader = new StreamReader(fileName))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Forwards to the full overload using the manifest item's table name and load-data
        /// procedure.
        /// </summary>
        public void LoadFile(string fullFileName, ManifestItem item, SqlConnection con, Guid sessionId, XmlNode respRoot, string replVersionInFile, Guid contractorId, out bool sessionLoadHasError, out string errorMsg)
        {
            LoadFile(fullFileName, item.TableName, item.LoadDataProcName, con, sessionId, respRoot, replVersionInFile, contractorId, out sessionLoadHasError, out errorMsg);
        }

        /// <summary>
        /// Same, but without a response root, so no ERR rows are written.
        /// </summary>
        public void LoadFile(string fullFileName, string tableName, string importProcName, SqlConnection con, Guid sessionId, string replVersionInFile, Guid contractorId, out bool sessionLoadHasError, out string errorMsg)
        {
            XmlNode respRoot = null;
            LoadFile(fullFileName, tableName, importProcName, con, sessionId, respRoot, replVersionInFile, contractorId, out sessionLoadHasError, out errorMsg);
        }

        private void RunImportXmlProc(string xmlData, Guid sessionId, string importProcName, SqlConnection con, XmlNode respRoot, out bool fileLoadHasError, out string errorMsg )
        {
            fileLoadHasError = false;
            errorMsg = string.Empty;

            string str = string.Format(importProcName);

            try
            {
                using (SqlCommandEx sc = new SqlCommandEx(str, con))
                {
                    sc.CommandType = CommandType.StoredProcedure;
                    sc.AddParameterIn("@XML_DATA", SqlDbType.NText, xmlData);
                    sc.ExecuteScalar();
                }
            }
            catch (Exception e)
            {
                fileLoadHasError = true;
                errorMsg = e.Message;

                if (sessionId != Guid.Empty && respRoot != null)
                    AddRowToResponse(respRoot, sessionId, "ERR", e.Message, e.ToString());
            }
            finally
            {
                string strImportXml = string.Format("EXEC {0} @XML_DATA = N'{1}'\r\nGO\r\n", importProcName, xmlData.Replace("'", "''"));
                UtilsEx.SaveImportProcessToFile(sessionId, strImportXml, false);
            }
        }

        /// <summary>
        /// Throwing variant on the shared connection. The manifest-item LoadFile uses it, so one
        /// failed batch stops that file.
        /// </summary>
        private void RunImportXmlProc(string xmlData, Guid sessionId, string importProcName)
        {
            using (SqlCommandEx sc = new SqlCommandEx(importProcName, ReplicationConnection.Connection))
            {
                sc.CommandType = CommandType.StoredProcedure;
                sc.AddParameterIn("@XML_DATA", SqlDbType.NText, xmlData);
                sc.ExecuteScalar();
            }
        }

        /// <summary>
        /// Stages one table file. Every ROW element anywhere in the document is copied under
        /// XML/TABLENAME and sent to the item's load-data procedure 500 rows at a time. For
        /// example, 1234 rows give batches of 500, 500 and 234, the last sent after the loop. A
        /// file without rows sends nothing.
        /// </summary>
        public void LoadFile(string fullFileName, ManifestItem item, Guid sessionId, string replVersionInFile, Guid contractorId)
        {

            XmlDocument xmlFile = new XmlDocument();
            xmlFile.Load(fullFileName);
            XmlNodeList xnlItems = xmlFile.SelectNodes("//ROW");
            XmlDocument xmlTmp = new XmlDocument();
            XmlNode x1 = xmlTmp.AddNode("XML");
            XmlNode x2 = x1.AddNode(string.Format("{0}",item.TableName));
            int counter = 0;
            foreach (XmlNode xn in xnlItems)
            {
                XmlNode xn1 = xmlTmp.ImportNode(xn, true);
                x2.AppendChild(xn1);
                // ++counter counts the row just appended, so the 500th row triggers the call.
                // RemoveAll then empties the table node for the next batch.
                if (++counter >= 500)
                {
                   RunImportXmlProc(xmlTmp.InnerXml, sessionId, item.LoadDataProcName);
                    counter = 0;
                    x2.RemoveAll();
                }
            }

            // Sends the remainder; this is skipped when the row count is zero or an exact multiple
            // of 500.
            if (x2.HasChildNodes)
                RunImportXmlProc(xmlTmp.InnerXml, sessionId, item.LoadDataProcName);


        }

        /// <summary>
        /// Uses the same batching as above, but errors do not stop the loop: each failed batch is
        /// reported by RunImportXmlProc. sessionLoadHasError turns true once any batch fails and
        /// then stays true. If a session id is set and something failed, an ERR row is added and
        /// the session is marked ImportedErr for contractorId.
        /// </summary>
        public void LoadFile(string fileName, string tableName, string importProcName, SqlConnection con, Guid sessionId, XmlNode respRoot, string replVersionInFile, Guid contractorId, out bool sessionLoadHasError, out string errorMsg)
        {
            sessionLoadHasError = false;
            bool fileLoadHasError = false;
            errorMsg = string.Empty;

            XmlDocument xmlFile = new XmlDocument();
            OperationPause.StartOperation();
            xmlFile.Load(fileName);
            // The XML load gets its own pause bracket, separate from the batch calls that follow.
            OperationPause.Pause(3, sessionId, tableName );

            XmlNodeList xnlItems = xmlFile.SelectNodes("//ROW");
            XmlDocument xmlTmp = new XmlDocument();
            XmlNode x1 = xmlTmp.AddNode("XML"); 
            XmlNode x2 = x1.AddNode(string.Format("{0}", tableName));
            int counter = 0;
            foreach (XmlNode xn in xnlItems)
            {
                XmlNode xn1 = xmlTmp.ImportNode(xn, true);
                x2.AppendChild(xn1);
                if (++counter >= 500)
                {
                    OperationPause.StartOperation();
                    RunImportXmlProc(xmlTmp.InnerXml, sessionId, importProcName, con, respRoot, out fileLoadHasError, out errorMsg);
                    OperationPause.Pause(5, sessionId, tableName);
                    // Latches the error so that a later successful batch cannot clear it: if batch
                    // 1 fails and batch 2 succeeds, sessionLoadHasError stays true.
                    if (!sessionLoadHasError)
                        if (fileLoadHasError)
                            sessionLoadHasError = true;

                    counter = 0;
                    x2.RemoveAll();
                }

            }
            if (x2.HasChildNodes)
            {
                OperationPause.StartOperation();
                RunImportXmlProc(xmlTmp.InnerXml, sessionId, importProcName, con, respRoot, out fileLoadHasError, out errorMsg);
                OperationPause.Pause(5, sessionId, tableName);
            }

            // Picks up a failure in the final partial batch, which happens after the loop's latch.
            if (!sessionLoadHasError)
                if (fileLoadHasError)
                    sessionLoadHasError = true;

            if (sessionId != Guid.Empty)
            {
                if (sessionLoadHasError)
                {
                    if (respRoot != null)
                        AddRowToResponse(respRoot, sessionId, "ERR", errorMsg, errorMsg);

                    SetState(sessionId, EReplicationSessionStateIn.ImportedErr, errorMsg, contractorId);
                }
            }
        }

        /// <summary>
        /// Runs a table's import procedure for a session with the replication version; exceptions
        /// propagate to the caller. replVersionInFile is bound as an Int parameter, so it must be
        /// numeric text.
        /// </summary>
        public void ImportTable(Guid sessionId, string replVersionInFile, string importProcName, SqlConnection con, XmlNode respRoot)
        {
            using (SqlCommandEx sc = new SqlCommandEx(importProcName, con))
            {
                sc.CommandType = CommandType.StoredProcedure;
                sc.AddParameterIn("@ID_REPLICATION_SESSION_PARAM", SqlDbType.UniqueIdentifier, sessionId);
                sc.AddParameterIn("@REPL_VERSION", SqlDbType.Int, replVersionInFile);
                sc.ExecuteScalar();
            }
        }

        /// <summary>
        /// Reads a context flag from the database, with the same non-null bit rule as the other
        /// scalar checks.
        /// </summary>
        public static bool IsContextSkipRecalcDocSummary()
        {
            using (SqlCommand sc = new SqlCommand("SELECT DBO.FN_CONTEXT_SKIP_RECALC_DOC_SUMMARY ()", ReplicationConnection.Connection))
            {
                sc.CommandType = CommandType.Text;
                object r = sc.ExecuteScalar();
                return (bool)r;
            }
        }

        /// <summary>
        /// Non-throwing variant. Errors are logged through ReplLog, returned in the out values and
        /// added as an ERR row when possible. The finally block always pauses with the procedure
        /// name and records a replayable EXEC line with the session id and version.
        /// </summary>
        public void ImportTable(Guid sessionId, string replVersionInFile, string importProcName, SqlConnection con, XmlNode respRoot, out bool fileLoadHasError, out string errorMsg)
        {
            OperationPause.StartOperation();
            fileLoadHasError = false;
            errorMsg = string.Empty;

            string procName = string.Format(importProcName);

            try
            {
                using (SqlCommandEx sc = new SqlCommandEx(procName, con))
                {
                    sc.CommandType = CommandType.StoredProcedure;
                    sc.AddParameterIn("@ID_REPLICATION_SESSION_PARAM", SqlDbType.UniqueIdentifier, sessionId);
                    sc.AddParameterIn("@REPL_VERSION", SqlDbType.Int, replVersionInFile);
                    sc.ExecuteScalar();
                }
            }
            catch (Exception e)
            {
                fileLoadHasError = true;
                errorMsg = e.Message;

                ReplLog.Error(string.Format("Ошибка при выполнении процедуры импорта: {0}", importProcName));
                ReplLog.Error(e.Message);
               
                if (sessionId != Guid.Empty && respRoot != null)
                    AddRowToResponse(respRoot, sessionId, "ERR", e.Message, e.ToString());
            }
            finally
            {
                OperationPause.Pause(7, sessionId, importProcName);
                string strImportProc = string.Format("EXEC {0} @ID_REPLICATION_SESSION_PARAM = '{1}', @REPL_VERSION = {2} \r\nGO\r\n", importProcName, sessionId, replVersionInFile);
                UtilsEx.SaveImportProcessToFile(sessionId, strImportProc, false);
            }
        }

        /// <summary>
        /// Registers the incoming session from the header file, which must exist, and the optional
        /// item file, which defaults to an empty XML root. The sender and network configs are
        /// passed as ids, or NULL when absent. A Guid.Empty result is turned into an exception, so
        /// callers always get a real id.
        /// </summary>
        private Guid ImportSessionBegin(string workDir, ELoadSessionMode mode, REPLICATION_CONFIG rcFrom, REPLICATION_CONFIG rcNetwork)
        {
            string header = Path.Combine(workDir, "replication_session.xml"); 
            string detail = Path.Combine(workDir, "replication_session_item.xml");

            string xmlHeader = LoadFileData(header);
            string xmlDetail = File.Exists(detail) ? LoadFileData(detail) : "<XML></XML>";
            Guid returnGuid;

            using (SqlCommandEx sc = new SqlCommandEx("REPL_SESSION_IMPORT_BEGIN", ReplicationConnection.Connection))
            {
                sc.CommandType = CommandType.StoredProcedure;
                sc.AddParameterIO("@ID_REPLICATION_SESSION", SqlDbType.UniqueIdentifier, 36, null);
                sc.AddParameterIn("@ID_REPLICATION_CONFIG_FROM", SqlDbType.UniqueIdentifier, rcFrom == null ? DBNull.Value : (object)rcFrom.ID_REPLICATION_CONFIG);
                sc.AddParameterIn("@ID_REPLICATION_CONFIG_NETWORK", SqlDbType.UniqueIdentifier, rcNetwork == null ? DBNull.Value : (object)rcNetwork.ID_REPLICATION_CONFIG);
                sc.AddParameterIn("@XML_HEADER", SqlDbType.NText, xmlHeader);
                sc.AddParameterIn("@XML_DETAIL", SqlDbType.NText, xmlDetail);
                // The enum is bound as an Int.
                sc.AddParameterIn("@MODE", SqlDbType.Int, mode);
                sc.AddParameterRet("@Return");
                sc.ExecuteNonQuery();

                returnGuid = sc.SqlCommand.GetGuid("@ID_REPLICATION_SESSION");
            }

            if (returnGuid == Guid.Empty)
            {
                throw new Exception("Не создана сессия для импорта данных (REPL_SESSION_IMPORT_BEGIN)");
            }

            return returnGuid;
        }

        /// <summary>
        /// Variant keyed by contractor id on an explicit connection. Procedure errors are captured
        /// in errMsg instead of being thrown. The finally block still reads the output id and
        /// return value and records a replayable EXEC of the call under that id.
        /// </summary>
        private Guid ImportSessionBegin(Guid contractorId, string workDir, SqlConnection con, ELoadSessionMode mode, out int sqlRetVal, out string errMsg)
        {
            OperationPause.StartOperation();
            string header = Path.Combine(workDir, "replication_session.xml");
            string detail = Path.Combine(workDir, "replication_session_item.xml");

            string xmlHeader = LoadFileData(header);
            string xmlDetail = string.Empty;
            if (File.Exists(detail))
                xmlDetail = LoadFileData(detail);
            else
                xmlDetail = "<XML></XML>";

            Guid returnGuid = Guid.Empty;
            errMsg = string.Empty;

            using (SqlCommandEx sc = new SqlCommandEx("REPL_SESSION_IMPORT_BEGIN", con))
            {
                try
                {
                    sc.CommandType = CommandType.StoredProcedure;
                    sc.AddParameterIO("@ID_REPLICATION_SESSION", SqlDbType.UniqueIdentifier, 36, null);
                    sc.AddParameterIn("@ID_CONTRACTOR_FROM", SqlDbType.UniqueIdentifier, contractorId);
                    sc.AddParameterIn("@XML_HEADER", SqlDbType.NText, xmlHeader);
                    sc.AddParameterIn("@XML_DETAIL", SqlDbType.NText, xmlDetail);
                    sc.AddParameterIn("@MODE", SqlDbType.Int, mode);
                    sc.AddParameterRet("@Return");
                    sc.ExecuteNonQuery();
                }
                catch (Exception exRepl)
                {
                    errMsg = exRepl.Message;
                }
                finally
                {
                    // Read in finally so that the id and return code are available after an error
                    // too.
                    returnGuid = sc.SqlCommand.GetGuid("@ID_REPLICATION_SESSION");
                    sqlRetVal = (int)sc.Parameters["@Return"].Value;

                    string strSessionImportBeginn = string.Format("EXEC REPL_SESSION_IMPORT_BEGIN\r\n    @ID_REPLICATION_SESSION = NULL,\r\n    @ID_CONTRACTOR_FROM = '{0}',\r\n    @XML_HEADER = '{1}',\r\n    @XML_DETAIL = '{2}',\r\n    @MODE = {3}\r\nGO\r\n",
                    contractorId,
                    xmlHeader.Replace("'", "''"),
                    xmlDetail.Replace("'", "''"),
                     (int)mode
                     );
                    // Unlike the other calls to SaveImportProcessToFile, this one passes true as
                    // the last flag.
                    UtilsEx.SaveImportProcessToFile(returnGuid, strSessionImportBeginn, true);

                    OperationPause.Pause(4, returnGuid);
                }
            }

            return returnGuid;
        }

        /// <summary>
        /// Returns the first cell of the first row from REPL_REPL_VERSION as text, or null when no
        /// row comes back. The value is written into every outgoing manifest header.
        /// </summary>
        public static string ReplicationVersion()
        {
            DataSet ds = ReplicationConnection.Execute("EXEC REPL_REPL_VERSION");
            if (ds != null && ds.Tables != null && ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0].Rows[0][0].ToString();
            return null;
        }

        /// <summary>
        /// Loads one archive on its own. The sender, recipient, model and session number are read
        /// from the file name. The session is imported without advancing the session counter, and
        /// only a successfully imported file is archived. Whenever a session was created and the
        /// model is not REST, a response archive is packed even if the import failed, so its ERR
        /// rows reach the sender. Only a missing file throws; other errors are logged.
        /// </summary>
        public void LoadSessionFromFile(string aPackFileName)
        {
            // варианты вызова этого метода:
            //  - по событию появления файла (в получателе - просмотр точки доступа)
            //  - в массовом цикле загрузки папки

            if (!File.Exists(aPackFileName))
                throw new Exception(string.Format("Не найден файл {0}:", aPackFileName));

            string replLogMessage1 = "Подготовка загрузки сессии.";
            long replLogNode = ReplLog.ToDb.ReplTrace(0, Guid.Empty, "c#:LoadSessionFromFile", "INFO", "BEGIN+STEP", replLogMessage1);
            Guid SessionId = Guid.Empty;
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlNode root = doc.AddNode("XML");

                // The file's name carries the contractors, model and session number; everything
                // below is keyed on those values.
                ReplicationLib.Client.ReplicationFileInfo rfi = new ReplicationLib.Client.ReplicationFileInfo(aPackFileName);

                REPLICATION_CONFIG_BL replConfigBl = new REPLICATION_CONFIG_BL();
                REPLICATION_CONFIG rcFrom = replConfigBl.LoadByGlobalCode(rfi.ContractorFrom);
                REPLICATION_CONFIG rcTo = replConfigBl.LoadByGlobalCode(rfi.ContractorTo);
                // The recipient config becomes rcNetwork only when it belongs to a network;
                // otherwise rcNetwork is null and the direct path is used.
                REPLICATION_CONFIG rcNetwork = rcTo.ID_REPLICATION_NETWORK == Guid.Empty ? null : rcTo;

                // false keeps the next expected session number unchanged for this single-file
                // load.
                EReplicationSessionStateIn loaded = LoadSessionAuto(aPackFileName, rfi.ReplModel, rcFrom, rcNetwork, root, out SessionId, false);
                if (loaded == EReplicationSessionStateIn.ImportedOk)
                {
                    // A file that failed to import is not archived, so it stays where it was.
                    ReplicationUtils.SaveToArchive(aPackFileName);
                }

                // по контрагенту создаем ответку
                if (SessionId != Guid.Empty && rfi.ReplModel != EReplicationModel.REST)
                {
                    REPLICATION_CONFIG self = replConfigBl.LoadSelf();
                    LocalRepository local = new LocalRepository(self);
                    // The response name is built from model, sender, network and session number.
                    // AddInfoToResponse then adds its nodes to the same root, after the rows
                    // LoadSessionAuto added, and before packing.
                    string fileName = local.SessionFileNameResp(rfi.ReplModel, rcFrom, rcNetwork, rfi.SessionNum);
                    local.AddInfoToResponse(root, rfi.ReplModel, rcFrom, rfi.SessionNum);
                    local.PackResponse(fileName, doc);
                }
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("При загрузке файла:{0} на шаге: ({1}) возникла ошибка: {2}", Path.GetFileName(aPackFileName), replLogMessage1, ex.Message);

                ReplicationUtils.WriteLog(errorMessage);
                ReplLog.ToDb.ReplError(replLogNode, SessionId, "c#:LoadSessionAuto", "ERROR", "CATCH", errorMessage);
            }

            ReplLog.ToDb.ReplTrace(replLogNode, Guid.Empty, "c#:LoadSessionFromFile", "INFO", "END", "");
        }

        /// <summary>
        /// Appends one ROW to the response root: session id, a type such as ERR or RESP, a short
        /// message, the full text and the current time. Rows accumulate, and nothing here removes
        /// earlier ones.
        /// </summary>
        public void AddRowToResponse(XmlNode root, Guid sessionId, string type, string message, string messageText)
        {
            XmlNode x1 = root.AddNode("ROW");
            x1.AddNode("ID_REPLICATION_SESSION", sessionId);
            x1.AddNode("MSG_TYPE", type);
            x1.AddNode("MESSAGE", message);
            x1.AddNode("MSG_TEXT", messageText);
            x1.AddNode("DATE_OP", Utils.SqlDate(DateTime.Now));
        }

        /// <summary>
        /// Returns null when the access point does not have the file. Otherwise the file is copied
        /// into a new, uniquely named import folder and the local path is returned.
        /// </summary>
        public string TryLoadFile(AccessPointManager ap, string fileName)
        {
            if (!ap.Exists(fileName))
            {
                ReplicationUtils.WriteLog(string.Format("Файла {0} в ТД нет", fileName));
                return null;
            }

            // A new folder for each call keeps files with the same name from different calls
            // apart.
            string dir = ReplicationUtils.WorkFolderImportUniqueName(true);
            string localName = Path.Combine(dir, fileName);

            ReplicationUtils.WriteLog(string.Format("Копирование файла {0}", fileName));
            ap.Receive(fileName, localName, ShowWinForm);
            return localName;
        }

        /// <summary>
        /// Serializes only the documents with EXPORT set, as DOCUMENT nodes under XML/DOCUMENTS,
        /// and passes them to REPL_EXPORT_DOCUMENTS with the config and date range. An empty or
        /// fully unchecked list still calls the procedure, with an empty DOCUMENTS node.
        /// </summary>
        public void ExportDocuments(Guid configId, DateTime dateFr,
                      DateTime dateTo, List<REPLICATION_CONFIG_TABLE> documents)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.AddNode("XML");
            XmlNode node = root.AddNode("DOCUMENTS");
            XmlNode x;
            foreach (REPLICATION_CONFIG_TABLE document in documents)
                if (document.EXPORT)
                {
                    x = node.AddNode("DOCUMENT");
                    document.ToXml(x);
                }

            {
                using (SqlCommandEx sc = new SqlCommandEx("REPL_EXPORT_DOCUMENTS", ReplicationConnection.Connection))
                {
                    sc.CommandType = CommandType.StoredProcedure;
                    sc.AddParameterIn("@ID_REPLICATION_CONFIG", SqlDbType.UniqueIdentifier, configId);
                    sc.AddParameterIn("@DATE_FR", SqlDbType.DateTime, dateFr);
                    sc.AddParameterIn("@DATE_TO", SqlDbType.DateTime, dateTo);
                    sc.AddParameterIn("@XML_DATA", SqlDbType.NText, doc.InnerXml);
                    sc.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// A null item is ignored. Otherwise the first result row is copied into item; when no row
        /// comes back, item stays unchanged.
        /// </summary>
        public void FillReplicationSessionItemDescription(REPLICATION_SESSION_ITEM item)
        {
            if (item == null)
                return;
            DataSet ds = ReplicationConnection.Execute("REPL_FILL_SESSION_ITEM_DESCRIPTION '" + item.ID_ROW_GLOBAL.ToString() + "', " + item.ID_TABLE.ToString());
            if (ds != null && ds.Tables != null && ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
                item.FromDataRow(ds.Tables[0].Rows[0]);
        }

        /// <summary>
        /// Returns the REPLICATION_TYPE option, or AUTO when the row is missing or the query fails.
        /// Because of this fallback, ReplicationTypeIsAuto treats a missing option as automatic.
        /// </summary>
        public string GetReplicationType()
        {
            try
            {
                DataSet ds = ReplicationConnection.Execute("SELECT TOP 1 VALUE FROM SYS_OPTION WHERE CODE='REPLICATION_TYPE'"); 
                if (ds != null && ds.Tables != null && ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
                    return ds.Tables[0].Rows[0][0].ToString();
            }
            catch (Exception ex)
            {
                ReplLog.Error(ex.StackTrace);
            }
            return "AUTO";
        }

        /// <summary>
        /// Sends all items as ITEM nodes in one XML parameter and builds one
        /// FILTERED_REPL_SESSION_ITEM per returned row. A null conf is sent as Guid.Empty. Only the
        /// first result set is read.
        /// </summary>
        public List<FILTERED_REPL_SESSION_ITEM> GetFilterStatus(List<REPLICATION_SESSION_ITEM> list, REPLICATION_CONFIG conf)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode node = doc.AddNode("XML");
            XmlNode x;
            foreach (REPLICATION_SESSION_ITEM item in list)
            {
                x = node.AddNode("ITEM");
                item.ToXml(x);
            }

            List<FILTERED_REPL_SESSION_ITEM> res = new List<FILTERED_REPL_SESSION_ITEM>(list.Count);
            SqlCommandEx sc = new SqlCommandEx("REPL_FILTER_ITEMS", ReplicationConnection.Connection);
            {
                sc.CommandType = CommandType.StoredProcedure;
                sc.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = doc.InnerXml;
                sc.Parameters.Add(new SqlParameter("@ID_REPLICATION_CONFIG", SqlDbType.UniqueIdentifier)).Value = conf == null ? Guid.Empty : conf.ID_REPLICATION_CONFIG;

                using (SqlDataReader dr = sc.SqlCommand.ExecuteReader(CommandBehavior.SingleResult))
                {
                    while (dr.Read())
                    {
                        FILTERED_REPL_SESSION_ITEM item = new FILTERED_REPL_SESSION_ITEM();
                        item.FromDataReader(dr);
                        res.Add(item);
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Marks a document as prepared. pluginCode is placed into the statement as it is, without
        /// quotes.
        /// </summary>
        public void SetPrepared(Guid idGlobal, string pluginCode)
        {
            ReplicationConnection.ExecuteNonQuery(string.Format("EXEC REPL_DOCUMENT_SET_PREPARED '{0}', {1}", idGlobal, pluginCode));
        }

        /// <summary>
        /// True only for PREPARED and PREPARED_AUTO. This reads the first row directly with no AUTO
        /// fallback, so a missing option row throws.
        /// </summary>
        public static bool PreparedReplicationType()
        {
            DataSet ds = ReplicationConnection.Execute("SELECT VALUE FROM SYS_OPTION WHERE CODE='REPLICATION_TYPE'");
            string type = ds.Tables[0].Rows[0][0].ToString();
            return type == "PREPARED" || type == "PREPARED_AUTO"; //ПОДГОТОВЛЕННЫЕ СПРАВОЧНИКИ
        }

        /// <summary>
        /// True only when the option value, upper-cased, equals ДА; any other value gives false.
        /// </summary>
        public static bool IsEnableActionPrepareForReplication()
        {
            string query = "SELECT VALUE FROM SYS_OPTION WHERE CODE = 'REPL_ENABLE_ACTION_PREPARE_FOR_REPLICATION'";
            var q = ReplicationConnection.Connection.Query<string>(query).FirstOrDefault();
            return q.ToUpper() == "ДА";
        }

        public static bool DocumentIsLocked(Guid idGlobal)
        {
            using (SqlCommandEx sc = new SqlCommandEx("REPL_IS_LOCKED", ReplicationConnection.Connection))
            {
                sc.CommandType = CommandType.StoredProcedure;
                sc.Parameters.Add(new SqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idGlobal;
                SqlParameter spResult = new SqlParameter("@IS_LOCKED", SqlDbType.Bit);
                spResult.Direction = ParameterDirection.Output;
                sc.Parameters.Add(spResult);
                sc.ExecuteNonQuery();
                return (bool)spResult.Value;
            }
        }

        /// <summary>
        /// Any non-zero result from the function counts as true.
        /// </summary>
        public static bool IsDocumentForClientOfReplication(Guid idGlobal)
        {
            int r = ReplicationConnection.Connection.ExecuteScalar<int>(string.Format("SELECT DBO.[FN_IS_DOCUMENT_FOR_CLIENT_OF_REPLICATION]('{0}')", idGlobal));
            return !(r == 0);
        }

        /// <summary>
        /// Converts the function result with Utils.GetBool, then to 1 or 0 and back to bool, so the
        /// result equals that GetBool value.
        /// </summary>
        public bool RowOwnerModeIsNotActive()
        {
            DataSet ds = ReplicationConnection.Execute("SELECT DBO.FN_REPL_ROW_OWNER_MODE_IS_NOT_ACTIVE()");
            object res = ds.Tables[0].Rows[0][0];
            int r = ((Utils.GetBool(res)) == true) ? 1 : 0;
            return r > 0;
        }

        /// <summary>
        /// Releases the lock on one document, identified by its global id.
        /// </summary>
        public void DocumentUnlock(Guid idGlobal)
        {
            ReplicationConnection.ExecuteNonQuery("EXEC REPL_UNLOCK '" + idGlobal.ToString() + "'");
        }

        /// <summary>
        /// Reads EXPORT_REST from the self config. Returns false when there is no self row,
        /// otherwise the Utils.GetBool of the value.
        /// </summary>
        private bool ExportRest()
        {
            DataSet ds = ReplicationConnection.Execute("SELECT TOP 1 EXPORT_REST FROM REPLICATION_CONFIG WHERE IS_SELF = 1");
            if (ds.Tables[0].Rows.Count == 0)
                return false;
            object res = ds.Tables[0].Rows[0][0];
            return Utils.GetBool(res);
        }

        /// <summary>
        /// Empties the identity map. ReceiveSessions calls it before loading any session.
        /// </summary>
        public static void IdentityMapClear()
        {
            using (SqlCommandEx sc = new SqlCommandEx("REPL_IDENTITY_MAP_CLEAR", ReplicationConnection.Connection))
            {
                sc.CommandType = CommandType.StoredProcedure;
                sc.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Checks for the abort lock first, then gathers session error information and sends it
        /// only when HasErrors is true.
        /// </summary>
        public void RunCheckReplicationState()
        {
            ReplicationConnection.ThrowAbortReplicationIfExistsRDwhAppLock();
            ReplicationUtils.WriteLog("");
            ReplicationUtils.WriteLog("Проверка сессий репликации на ошибки.");
            ReplicationCheckSessionError bl = new ReplicationCheckSessionError();

            ReplicationSessionErrorsInfo sessionErrorsInfo = bl.GetInfoIntoFileName();

            if (sessionErrorsInfo.HasErrors == true)
            {
                ReplicationUtils.WriteLog("Найдены ошибки. Попытка Отправки иформации об ошибках.");
                SendingReplicationSessionError sender = new SendingReplicationSessionError();
                sender.Send(sessionErrorsInfo);
                ReplicationUtils.WriteLog("Отправка информации об ошибках завершена.");
            }
            ReplicationUtils.WriteLog("Проверка сессий репликации на ошибки. (Задача завершена)");
        }
         
        /// <summary>
        /// Deletes archives from local storage by name pattern. An empty option list returns before
        /// even the lock check. All selects every *.RAR and ignores the other flags; otherwise each
        /// flag adds one prefix, so Resp plus Doc gives RESP_*.RAR and REPL_*.RAR. The completion
        /// line is logged even when clearing fails.
        /// </summary>
        public void RunClearStorage(ReplicationManagerArg aArg)
        {
            if (aArg.ReplicationClearLocalStorages.Count == 0)
                return;

            ReplicationConnection.ThrowAbortReplicationIfExistsRDwhAppLock();
 
            try
            {
                ReplicationUtils.WriteLog("");
                ReplicationUtils.WriteLog("Удаление \"мусора\" из локального хранилища");
                ReplicationLib.Client.ReplicationFilesLocalStorageBl replicationFilesLocalStorage = new ReplicationLib.Client.ReplicationFilesLocalStorageBl(ReplicationConnection.Connection);      
                // Storage info is read before any pattern is added and before the clear runs.
                replicationFilesLocalStorage.GetLocalStorageInfo();

                if (aArg.ReplicationClearLocalStorages.Contains(EReplicationClearLocalStorage.All))
                {
                    replicationFilesLocalStorage.AddFiles("*.RAR");
                }
                else
                {
                    if (aArg.ReplicationClearLocalStorages.Contains(EReplicationClearLocalStorage.Resp))
                        replicationFilesLocalStorage.AddFiles("RESP_*.RAR");

                    if (aArg.ReplicationClearLocalStorages.Contains(EReplicationClearLocalStorage.RestDct))
                        replicationFilesLocalStorage.AddFiles("RESPDCT_*.RAR");

                    if (aArg.ReplicationClearLocalStorages.Contains(EReplicationClearLocalStorage.Rest))
                        replicationFilesLocalStorage.AddFiles("RESTS_*.RAR");

                    if (aArg.ReplicationClearLocalStorages.Contains(EReplicationClearLocalStorage.Doc))
                        replicationFilesLocalStorage.AddFiles("REPL_*.RAR");

                    if (aArg.ReplicationClearLocalStorages.Contains(EReplicationClearLocalStorage.Dct))
                        replicationFilesLocalStorage.AddFiles("DCT_*.RAR");
                }
                replicationFilesLocalStorage.ClearLocalStorage();
            }
            finally
            {
                ReplicationUtils.WriteLog("Удаление \"мусора\" из локального хранилища (Задача завершена)");
            }
        }

        /// <summary>
        /// Only the file-name part is compared, so a full path and the bare name match the same
        /// record. The function must return int 1 for a loaded file; any other value gives false.
        /// </summary>
        public bool IsRestFileLoaded(string aFileName)
        {
            using (SqlCommandEx sc = new SqlCommandEx("SELECT dbo.FN_Is_REPLICATION_SESSION_FILES_LOADED (@FILE_NAME) ", ReplicationConnection.Connection))
            {
                
                sc.CommandType = CommandType.Text;
                sc.AddParameterIn("@FILE_NAME", SqlDbType.VarChar, Path.GetFileName(aFileName));
                object r = sc.ExecuteScalar();
                return (int)r == 1;
            }
        }

        /// <summary>
        /// Records the file name, without its folder, against the session; IsRestFileLoaded later
        /// matches against it.
        /// </summary>
        public void RestFileLoaded(string aFileName, Guid aIdReplicationSession)
        {
            using (SqlCommandEx sc = new SqlCommandEx("REPLICATION_SESSION_FILES_LOADED", ReplicationConnection.Connection))
            {
                sc.CommandType = CommandType.StoredProcedure;
                sc.AddParameterIn("@FILE_NAME", SqlDbType.VarChar, Path.GetFileName(aFileName));
                sc.AddParameterIn("@ID_REPLICATION_SESSION", SqlDbType.UniqueIdentifier, aIdReplicationSession);
                sc.ExecuteNonQuery();
            }
        }
  
        // =================   CONTEXT_INFO
        private bool IsSkipWorkPeriod()
        {
            // True only when the option function returns int 1.
            using (SqlCommandEx sc = new SqlCommandEx("SELECT DBO.FN_GET_SYS_OPTION_SKIP_WORK_PERIOD_CHK()", ReplicationConnection.Connection))
            {
                sc.CommandType = CommandType.Text;
                object r = sc.ExecuteScalar();
                int payload = (int)r;
                return payload == 1;
            }
        }

        /// <summary>
        /// Turns the context flag on only when the option asks for it; otherwise the flag on the
        /// connection is left untouched.
        /// </summary>
        private void CONTEXT_SET_SKIP_WORK_PERIOD_CHK_Enable()
        {
            if (IsSkipWorkPeriod())
                CONTEXT_SET_SKIP_WORK_PERIOD_CHK_SET(true);
        }

        /// <summary>
        /// Always sets the flag to false, whether or not Enable set it.
        /// </summary>
        private void CONTEXT_SET_SKIP_WORK_PERIOD_CHK_Disable()
        {
            CONTEXT_SET_SKIP_WORK_PERIOD_CHK_SET(false);
        }

        /// <summary>
        /// Sets the flag through a procedure on the shared connection, the same connection the
        /// import runs on.
        /// </summary>
        private void CONTEXT_SET_SKIP_WORK_PERIOD_CHK_SET(bool aIsSetSkipWorkPeriod)
        {
            using (SqlCommandEx sc = new SqlCommandEx("USP_CONTEXT_SET_SKIP_WORK_PERIOD_CHK", ReplicationConnection.Connection))
            {
                sc.CommandType = CommandType.StoredProcedure;
                sc.AddParameterIn("@VALUE", SqlDbType.Bit, aIsSetSkipWorkPeriod);
                sc.ExecuteNonQuery();
            }
        }
        // =================   CONTEXT_INFO   END
  
        public bool ReplicationTypeIsAuto()
        {
            // AUTO, PREPARED_AUTO and PROC_AUTO count as automatic. Any other type logs that
            // session creation is cancelled and returns false.
            string replicationType = GetReplicationType();
            if (replicationType == "AUTO" || replicationType == "PREPARED_AUTO" || replicationType == "PROC_AUTO")
                return true;
            ReplicationUtils.WriteLog("Способ репликации не AUTO, не PREPARED_AUTO и не PROC_AUTO! Создание сессий отменено.");

            return false;
        }

        /// <summary>
        /// Runs the post-import procedure with a 900-second timeout. Failures are logged and traced
        /// but not rethrown.
        /// </summary>
        public void RunTaskAfterImport()
        {

            long replLogChainId = ReplLog.ToDb.ReplTrace(0, Guid.Empty, "c#:RunTaskAfterImport", "INFO", "BEGIN", "");
            try
            {
                using (SqlCommand sc = new SqlCommand("REPL_RUN_TASK_AFTER_IMPORT", ReplicationConnection.Connection))
                {
                    sc.CommandTimeout = 900;
                    sc.CommandType = CommandType.StoredProcedure;
                    sc.ExecuteNonQuery();

                    ReplLog.ToDb.ReplTrace(replLogChainId, Guid.Empty, "c#:RunTaskAfterImport", "INFO", "END", "");
                }
            }
            catch (Exception e)
            {
                ReplicationUtils.WriteLog(string.Format("Выполнение процедуры (REPL_RUN_TASK_AFTER_IMPORT) произошло с ошибкой: {0}.", e.Message));
                ReplLog.ToDb.ReplError(replLogChainId, Guid.Empty, "c#:RunTaskAfterImport", "INFO", "CATCH", e.Message);
            }
            
        }

        //================================================= SNAPSHOT.GENERATE ========================================================

        public static string GetLocalStorePath()
        {
            // Reads LOCAL_REPOSITORY_FOLDER from the error settings table. Dapper's ExecuteScalar
            // takes the first row and returns null when there is none.
            string localStorePathSql = "SELECT LOCAL_REPOSITORY_FOLDER FROM dbo.REPLICATION_ERROR_SETTINGS";
            return ReplicationConnection.Connection.ExecuteScalar<string>(localStorePathSql);
        }

        // ===================================  SNAPSHOT   ==========================================

        public static List<ReplicationConfig> GetReplicationConfigList()
        {
            // Lists every config and flags those that appear in REPLICATION_NETWORK: when a
            // network row joins, IS_REPLICATION_NETWORK is 1 and ID_REPLICATION_NETWORK is set;
            // otherwise they are 0 and NULL. NOLOCK reads without shared locks, so uncommitted
            // changes may be returned. A config in several networks appears once per network.
            string repConfigSql = @"
                SELECT
                    RC.*,  
	                IS_REPLICATION_NETWORK = CAST( CASE WHEN RN.ID_REPLICATION_CONFIG is NULL THEN 0 ELSE 1 END as bit ),
	                ID_REPLICATION_NETWORK = RN.ID_REPLICATION_NETWORK
                    FROM
                        dbo.REPLICATION_CONFIG RC( NOLOCK)
                        LEFT JOIN dbo.REPLICATION_NETWORK RN( NOLOCK) ON RN.ID_REPLICATION_CONFIG = RC.ID_REPLICATION_CONFIG ";

            return ReplicationConnection.Connection.Query<ReplicationConfig>(repConfigSql).ToList();
        }

        public static void ReplSnapshotExportCreateTempObject(Guid configId)
        {
            // Same two-step pattern as ExecutePreImportScript: the procedure returns a script,
            // which then runs as its own batch. Both steps have 7200-second timeouts.
            object oMySql = ReplicationConnection.Connection.ExecuteScalar("REPL_SNAPSHOT_EXPORT_CREATE_TEMP_OBJECTS",
                                    new
                                    {
                                    configid = configId,
                                    },
                                    commandType: CommandType.StoredProcedure,
                                    commandTimeout: 7200);

            ReplicationConnection.Connection.Execute((string)oMySql, commandTimeout: 7200);
        }

        /// <summary>
        /// Returns the snapshot export commands as SQL text, sorted by each row's OrderBy. The
        /// optional snapshot config is sent as XML under REPLICATION_SNAPSHOT_CONFIG; without it
        /// configstr is NULL. The procedure may run up to 14400 seconds.
        /// </summary>
        public static List<string> ReplSnapshotExport(Guid aIdReplicationConfig, REPLICATION_SNAPSHOT_CONFIG aReplicationSnapShotConfig = null)
        {

            string strReplicationSnapShotConfig = null;

            if(aReplicationSnapShotConfig!=null)
            {
                XmlDocument doc = new XmlDocument();
                XmlNode xml = doc.AddNode("XML");
                aReplicationSnapShotConfig.ToXml(xml.AddNode("REPLICATION_SNAPSHOT_CONFIG"));
                strReplicationSnapShotConfig = doc.InnerXml;
            }

            IEnumerable<REPLICATION_SNAPSHOT_EXPORT_PROC_NAME> q = 
                ReplicationConnection.Connection.Query<REPLICATION_SNAPSHOT_EXPORT_PROC_NAME>("REPL_SNAPSHOT_EXPORT", 
                                    new {
                                        configid = aIdReplicationConfig,
                                        configstr = strReplicationSnapShotConfig },
                                    commandType: CommandType.StoredProcedure,
                                    commandTimeout: 14400);

            IEnumerable<string> ret = q.OrderBy(item => item.OrderBy).Select(item => item.SqlCmd);

            return ret.ToList();
        }

        public static void CreateTempTableOnTempDb()
        {

            // Builds the import temp objects without any session: the procedure gets Guid.Empty,
            // and the script it returns runs on the shared connection.
            object oMySql = ReplicationConnection.Connection.ExecuteScalar("REPL_IMPORT_CREATE_TEMP_OBJECTS",
                                    new
                                    {
                                        sessionId = Guid.Empty,
                                    },                                   
                                    commandType: CommandType.StoredProcedure,
                                    commandTimeout: 7200);

            ReplicationConnection.Connection.Execute((string)oMySql, 
                                         commandType: CommandType.Text,
                                         commandTimeout: 7200);

        }

        /// <summary>
        /// Runs REPL_SNAPSHOT_IMPORT_BEGIN on the shared connection with a 7200-second timeout;
        /// SnapshotImportEnd below is its counterpart.
        /// </summary>
        public static void SnapshotImportBegin()
        {
            ReplicationConnection.Connection.Execute("REPL_SNAPSHOT_IMPORT_BEGIN", 
                                         commandType: CommandType.StoredProcedure,
                                         commandTimeout: 7200);
        }

        /// <summary>
        /// Runs REPL_SNAPSHOT_IMPORT_END with the same timeout and connection as
        /// SnapshotImportBegin.
        /// </summary>
        public static void SnapshotImportEnd()
        {
            ReplicationConnection.Connection.Execute("REPL_SNAPSHOT_IMPORT_END", 
                                         commandType: CommandType.StoredProcedure,
                                         commandTimeout: 7200);
        }

        /// <summary>
        /// Parameterized lookup of one option by code; returns null when no row matches.
        /// </summary>
        public static string GetValueFromSysOption(string aCode)
        {
            string strSql = "SELECT VALUE FROM DBO.SYS_OPTION WHERE CODE = @code";
            string ret = ReplicationConnection.Connection.ExecuteScalar<string>(strSql, new { code = aCode });
        
            return ret;
        }

        public static List<ReplicationConfig> GetReplicationConfigListByClientMeInNetwork()
        {
            // Returns the network tree as seen from this contractor, mapped column by column onto
            // ReplicationConfig.
            string repConfigSql = "EXEC [PL_REPL_NETWORK_TREE_BY_CONTRACTOR]";

            return ReplicationConnection.Connection.Query<ReplicationConfig>(repConfigSql).ToList();
        }
    }
}
