/*
 * Runs a replication cycle for one node. Execute hands its argument to four passes in a fixed
 * order: import of responses, import, creation and export of sessions. It then runs a state check,
 * closes old sessions and "holes", and clears storage. Each pass fans out over partners (one call
 * with a null partner when the list is empty) and over models (ALL on its own when present,
 * otherwise each listed model). Each unit runs in a try block that rethrows
 * AbortReplicationException, logs any other exception by message and closes the shared
 * ReplicationConnection. The passes use a Replication_BL held in a static field that the
 * constructor sets, so the static members that use it need an instance to exist first. The cleanup
 * methods walk direction, model and partner combinations and raise progress events; they read each
 * session file's state from the database and move files in state NONE, RESP_OK or IMP_OK from the
 * local or global store into a year-month archive folder under the local store path.
 */
using ReplicationLib.ClassExtension;
using ReplicationLib.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

using REPLICATION_CONFIG = ReplicationLib.ReplConfig.REPLICATION_CONFIG;
using REPLICATION_CONFIG_BL = ralraRex.Replication.REPLICATION_CONFIG_BL;
using ralraRex.Replication;

using Dapper;
using ralraRex.CommonEx.AccessPoint;
namespace ReplicationLib
{
    /// <summary>
    /// All instances share one static business-logic object, and Dispose releases nothing, so
    /// disposing a manager neither closes connections nor clears that object.
    /// </summary>
    public class ReplicationManager : IDisposable
    {
        /// <summary>
        /// Static and overwritten by every constructor call, so all managers,
        /// RunCheckReplicationState and RunClearStorage use the Replication_BL created by the most
        /// recent constructor.
        /// </summary>
        private static Replication_BL m_Bl;


        public ReplicationManager()
        {
            // Replaces the shared instance for every existing manager as well, not only for this
            // one.
            m_Bl = new Replication_BL(false);
        }

        /// <summary>
        /// Entry point for a full run. The connection cache is invalidated once, the chosen passes
        /// run, then the four maintenance steps run. An AbortReplicationException from any step
        /// leaves Execute at once and skips the remaining passes and maintenance; other failures
        /// are logged inside each step and the run continues.
        /// </summary>
        public void Execute(ReplicationManagerArg aArg)
        {
            // Done once per Execute, before any pass opens a connection or takes an application
            // lock.
            ReplicationConnection.InvalidateCash();
            // All overrides the other flags and runs all four passes. Without it only the flagged
            // passes run, always in the order ImportResp, Import, Create, Export, whatever order
            // the flags were added in. Example: {Export, Import} runs Import first, then Export.
            if (aArg.ReplicationActions.Contains(EReplicationAction.All))
            {
                ImportRespSessionsByPartner(aArg);
                ImportSessionsByPartner(aArg);
                CreateSessionsByPartner(aArg);
                ExportSessionsByPartner(aArg);
            }
            else
            {
                if (aArg.ReplicationActions.Contains(EReplicationAction.ImportResp))
                {
                    ImportRespSessionsByPartner(aArg);
                }
                if (aArg.ReplicationActions.Contains(EReplicationAction.Import))
                {
                    ImportSessionsByPartner(aArg);
                }
                if (aArg.ReplicationActions.Contains(EReplicationAction.Create))
                {
                    CreateSessionsByPartner(aArg);
                }
                if (aArg.ReplicationActions.Contains(EReplicationAction.Export))
                {
                    ExportSessionsByPartner(aArg);
                }
            }
            // These run whatever actions were selected. The two close steps return at once unless
            // their flag is in ReplicationCloseSession; the state check and storage clearing have
            // no such flag test here.
            RunCheckReplicationState(aArg);
            RunCloseOldSession(aArg);
            RunCloseHoleInSession(aArg);
            RunClearStorage(aArg);
        }

        #region IMPORT_RESP

        /// <summary>
        /// With no partners the models are processed once with a null partner. With partners {A, B}
        /// the whole model set is processed for A, then again for B.
        /// </summary>
        public void ImportRespSessionsByPartner(ReplicationManagerArg aArg)
        {
            if (aArg.Partners.Count == 0)
            {
                ImportRespSessionsByModel(aArg.ReplicationModels, null);
            }
            else
            {
                foreach (string partner in aArg.Partners)
                {
                    ImportRespSessionsByModel(aArg.ReplicationModels, partner);
                }
            }
        }

        /// <summary>
        /// ALL goes through as a single call and the specific flags are then ignored; otherwise
        /// DCT, DCT_FOR_ALL and DOC are processed in that order. REST is not checked in this pass,
        /// so a set holding only REST does nothing here.
        /// </summary>
        private void ImportRespSessionsByModel(HashSet<EReplicationModel> aReplicationModels, string aPartner)
        {
            if (aReplicationModels.Contains(EReplicationModel.ALL))
            {
                ImportRespSessionsInternal(EReplicationModel.ALL, aPartner);
            }
            else
            {
                if (aReplicationModels.Contains(EReplicationModel.DCT))
                {
                    ImportRespSessionsInternal(EReplicationModel.DCT, aPartner);
                }
                if (aReplicationModels.Contains(EReplicationModel.DCT_FOR_ALL))
                {
                    ImportRespSessionsInternal(EReplicationModel.DCT_FOR_ALL, aPartner);
                }
                if (aReplicationModels.Contains(EReplicationModel.DOC))
                {
                    ImportRespSessionsInternal(EReplicationModel.DOC, aPartner);
                }
            }
        }

        /// <summary>
        /// This pass opens the connection itself and takes no application lock.
        /// AbortReplicationException is rethrown to stop the whole run; any other exception is
        /// logged by message only, so the caller moves on to the next model or partner. The finally
        /// block closes the connection on every path.
        /// </summary>
        private void ImportRespSessionsInternal(EReplicationModel aReplicationModel, string aPartner)
        {
            try
            {
                ReplicationConnection.OpenConnection();
                m_Bl.ImportRespSessions(aReplicationModel, aPartner);
            }
            catch (AbortReplicationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ReplicationUtils.WriteLog(ex.Message);
            }
            finally
            {
                ReplicationConnection.CloseConnection();
            }
        }

        #endregion

        #region IMPORT

        public void ImportSessionsByPartner(ReplicationManagerArg aArg)
        {
            if (aArg.Partners.Count == 0)
            {
                ImportSessionsByModel(aArg.ReplicationModels, null);
            }
            else
            {
                foreach (string partner in aArg.Partners)
                {
                    ImportSessionsByModel(aArg.ReplicationModels, partner);
                }
            }
        }

        /// <summary>
        /// Same model selection as the response import, with REST added as a fifth case after DOC.
        /// </summary>
        private void ImportSessionsByModel(HashSet<EReplicationModel> aReplicationModels, string aPartner)
        {
            if (aReplicationModels.Contains(EReplicationModel.ALL))
            {
                ImportSessionsInternal(EReplicationModel.ALL, aPartner);
            }
            else
            {
                if (aReplicationModels.Contains(EReplicationModel.DCT))
                {
                    ImportSessionsInternal(EReplicationModel.DCT, aPartner);
                }
                if (aReplicationModels.Contains(EReplicationModel.DCT_FOR_ALL))
                {
                    ImportSessionsInternal(EReplicationModel.DCT_FOR_ALL, aPartner);
                }
                if (aReplicationModels.Contains(EReplicationModel.DOC))
                {
                    ImportSessionsInternal(EReplicationModel.DOC, aPartner);
                }
                if (aReplicationModels.Contains(EReplicationModel.REST))
                {
                    ImportSessionsInternal(EReplicationModel.REST, aPartner);
                }
            }
        }

        /// <summary>
        /// Takes the R_IM application lock, passing 600 as the wait to SetAppLockWithWait. If the
        /// lock is not granted, ReceiveSessions is skipped and nothing is logged.
        /// </summary>
        private void ImportSessionsInternal(EReplicationModel aReplicationModel, string aPartner)
        {
            try
            {
                if (ReplicationConnection.SetAppLockWithWait(EReplicationLockResource.R_IM, 600))
                {
                    m_Bl.ReceiveSessions(aReplicationModel, aPartner);
                }
            }
            catch (AbortReplicationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ReplicationUtils.WriteLog(ex.Message);
            }
            finally
            {
                // Runs on every path, including when the lock was never granted or ReceiveSessions
                // threw. The lock is released before the post-import task, and the connection is
                // closed last.
                ReplicationConnection.ReleaseAppLock(EReplicationLockResource.R_IM);
                // Runs after each model/partner import attempt rather than once per pass, so two
                // partners with two models invoke it four times.
                m_Bl.RunTaskAfterImport();
                ReplicationConnection.CloseConnection();
            }
        }

        #endregion

        #region CREATE

        public void CreateSessionsByPartner(ReplicationManagerArg aArg)
        {
            // A single PrepareSessions object is created per call and reused for every partner and
            // model below.
            PrepareSessions prepareSessions = new PrepareSessions();

            // Same partner fan-out as the import passes; IdTable from the argument is passed
            // unchanged to every CreateSessions call.
            if (aArg.Partners.Count == 0)
            {
                CreateSessionsByModel(prepareSessions, aArg.ReplicationModels, null, aArg.IdTable);
            }
            else
            {
                foreach (string partner in aArg.Partners)
                {
                    CreateSessionsByModel(prepareSessions, aArg.ReplicationModels, partner, aArg.IdTable);
                }
            }
        }

        private void CreateSessionsByModel(PrepareSessions aPs, HashSet<EReplicationModel> aReplicationModels, string aPartner, int aIdTable)
        {
            // Same model selection as the import pass, REST included.
            if (aReplicationModels.Contains(EReplicationModel.ALL))
            {
                CreateSessionsInternal(aPs, EReplicationModel.ALL, aPartner, aIdTable);
            }
            else
            {
                if (aReplicationModels.Contains(EReplicationModel.DCT))
                {
                    CreateSessionsInternal(aPs, EReplicationModel.DCT, aPartner, aIdTable);
                }
                if (aReplicationModels.Contains(EReplicationModel.DCT_FOR_ALL))
                {
                    CreateSessionsInternal(aPs, EReplicationModel.DCT_FOR_ALL, aPartner, aIdTable);
                }
                if (aReplicationModels.Contains(EReplicationModel.DOC))
                {
                    CreateSessionsInternal(aPs, EReplicationModel.DOC, aPartner, aIdTable);
                }
                if (aReplicationModels.Contains(EReplicationModel.REST))
                {
                    CreateSessionsInternal(aPs, EReplicationModel.REST, aPartner, aIdTable);
                }
            }
        }

        /// <summary>
        /// Takes the R_CR application lock (wait argument 600) before creating sessions; if the
        /// lock is not granted, nothing is created. The connection is closed in finally on every
        /// path.
        /// </summary>
        private void CreateSessionsInternal(PrepareSessions aPs, EReplicationModel aReplicationModel, string aPartner, int aIdTable)
        {
            try
            {
                if (ReplicationConnection.SetAppLockWithWait(EReplicationLockResource.R_CR, 600))
                {
                    aPs.CreateSessions(aReplicationModel, aPartner, aIdTable);
                }
            }
            catch (AbortReplicationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ReplicationUtils.WriteLog(ex.Message);
            }
            finally
            {
                ReplicationConnection.CloseConnection();
            }
        }

        #endregion

        #region EXPORT

        /// <summary>
        /// Partner fan-out identical to the other passes.
        /// </summary>
        public void ExportSessionsByPartner(ReplicationManagerArg aArg)
        {
            if (aArg.Partners.Count == 0)
            {
                ExportSessionsByModel(aArg.ReplicationModels, null);
            }
            else
            {
                foreach (string partner in aArg.Partners)
                {
                    ExportSessionsByModel(aArg.ReplicationModels, partner);
                }
            }
        }

        private void ExportSessionsByModel(HashSet<EReplicationModel> aReplicationModels, string aPartner)
        {
            // Model selection identical to the import and create passes.
            if (aReplicationModels.Contains(EReplicationModel.ALL))
            {
                ExportSessionsInternal(EReplicationModel.ALL, aPartner);
            }
            else
            {
                if (aReplicationModels.Contains(EReplicationModel.DCT))
                {
                    ExportSessionsInternal(EReplicationModel.DCT, aPartner);
                }
                if (aReplicationModels.Contains(EReplicationModel.DCT_FOR_ALL))
                {
                    ExportSessionsInternal(EReplicationModel.DCT_FOR_ALL, aPartner);
                }
                if (aReplicationModels.Contains(EReplicationModel.DOC))
                {
                    ExportSessionsInternal(EReplicationModel.DOC, aPartner);
                }
                if (aReplicationModels.Contains(EReplicationModel.REST))
                {
                    ExportSessionsInternal(EReplicationModel.REST, aPartner);
                }
            }
        }

        /// <summary>
        /// Guarded by the R_EX application lock; when the lock is not granted, SendSessions is
        /// skipped and nothing is logged.
        /// </summary>
        private void ExportSessionsInternal(EReplicationModel aReplicationModel, string aPartner)
        {
            try
            {
                if (ReplicationConnection.SetAppLockWithWait(EReplicationLockResource.R_EX, 600))
                {
                    m_Bl.SendSessions(aReplicationModel, aPartner);
                }
            }
            catch (AbortReplicationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ReplicationUtils.WriteLog(ex.Message);
            }
            finally
            {
                ReplicationConnection.CloseConnection();
            }
        }
        #endregion

        #region MAINTENANCE

        /// <summary>
        /// Принудительный и однократный экспорт конкретного реплик. пакета
        /// </summary>
        public void ExportSessionsByIdReplicationSession(Guid aIdReplicationSession)
        {
            // Takes the same R_EX lock as the regular export pass, so a forced export contends for
            // that lock with it. Errors are handled the same way.
            try
            {
                if (ReplicationConnection.SetAppLockWithWait(EReplicationLockResource.R_EX, 600))
                {
                    m_Bl.ExportSessionsByIdReplicationSession(aIdReplicationSession);
                }
            }
            catch (AbortReplicationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ReplicationUtils.WriteLog(ex.Message);
            }
            finally
            {
                ReplicationConnection.CloseConnection();
            }
        }

        #endregion

        #region SEND RESPONSE

        /// <summary>
        /// Static and independent of m_Bl. It checks for an abort condition first, loads this
        /// node's own replication config, and hands the session id to a LocalRepository built from
        /// that config. There is no try/catch here, so any exception, including
        /// AbortReplicationException, reaches the caller.
        /// </summary>
        public static void SendResponse(Guid aIdReplicationSession_)
        {
            ReplicationConnection.ThrowAbortReplicationIfExistsRDwhAppLock();
            // Считать свой конфиг репликации
            var rcBl = new REPLICATION_CONFIG_BL()
            {
            };
            REPLICATION_CONFIG rc = rcBl.LoadSelf();

            var localRepository = new ReplicationLib.Client.LocalRepository(rc) { };
            localRepository.SendResponse(aIdReplicationSession_);
        }

        #endregion


        #region CHECK_REPLICATION_STATE

        /// <summary>
        /// The argument is accepted but not used; the check goes straight to the shared m_Bl. Only
        /// AbortReplicationException escapes, and other errors are logged.
        /// </summary>
        public static void RunCheckReplicationState(ReplicationManagerArg aArg = null)
        {
            try
            {
                m_Bl.RunCheckReplicationState();
            }
            catch (AbortReplicationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ReplicationUtils.WriteLog(ex.Message);
            }
        }

        #endregion


        #region CLOSE_OLD_SESSION

        public void RunCloseOldSession(ReplicationManagerArg aArg)
        {
            // Skipped entirely unless Old is requested, and no progress events are raised in that
            // case.
            if (!aArg.ReplicationCloseSession.Contains(EReplicationCloseSession.Old))
            {
                return;
            }

            var changes = new ReplicationManagerProgressEventArgs("Закрытие старых сессий репликации...");
            this.OnProgressStart(changes);

            // The counter is pre-incremented at each report, so the first item reports 1 out of
            // the total.
            int iChangeItem = 0;
            // The progress total multiplies the expanded direction, model and partner counts.
            // Example: 2 directions × 3 models × 4 partners = 24, so the sixth item reports
            // ToPercent(24, 6) = 25.
            int iMaxChangeItem = aArg.ExpandedReplicationSessionDirectionList().Count * aArg.ExpandedReplicationModelList().Count * aArg.ExpandedPartnerList().Count;

            string myGlobalCode = ReplicationConfigManager.Me.GLOBAL_CODE;
            string centerGlobalCode = ReplicationConfigManager.Center.GLOBAL_CODE;

            var directions = aArg.TotalReplicationSessionDirectionList();
            var models = aArg.TotalReplicationModelList();
            var partners = aArg.TotalPartnerList();

            foreach (var dir in directions)
            {
                foreach (var mod in models)
                {
                    // At the center, exporting DCT is handled as one DCT_FOR_ALL close from this
                    // node with no target code instead of one call per partner, and it counts as a
                    // single progress item.
                    if (ReplicationConfigManager.IsCenter && dir == EReplicationSessionDirection.Export && mod == EReplicationModel.DCT)
                    {
                        // Когда DCT_FOR_ALL
                        this.OnProgressItem(changes.Update(myGlobalCode, ToPercent(iMaxChangeItem, ++iChangeItem)));
                        RunCloseOldSessionInternal(aArg.OlderThenMonth, myGlobalCode, dir, EReplicationModel.DCT_FOR_ALL);
                    }
                    else
                    {
                        foreach (string partner in partners)
                        {
                            this.OnProgressItem(changes.Update(partner, ToPercent(iMaxChangeItem, ++iChangeItem)));
                            // Export closes sessions sent from this node to the partner; Import
                            // closes sessions sent from the partner to this node. Any other
                            // direction only advances progress.
                            if (dir == EReplicationSessionDirection.Export)
                            {
                                RunCloseOldSessionInternal(aArg.OlderThenMonth, myGlobalCode, dir, mod, partner);
                            }

                            if (dir == EReplicationSessionDirection.Import)
                            {
                                RunCloseOldSessionInternal(aArg.OlderThenMonth, partner, dir, mod, myGlobalCode);
                            }
                        }
                    }
                }
            }

            // Reuses the same args object with the completion text and 0 percent.
            this.OnProgressEnd(changes.Update("Закрытие старых сессий репликации - Выполнено.", 0));
        }

        /// <summary>
        /// Runs REPL_CLOSE_OLD_SESSION with the model passed by enum name (DOC becomes "DOC") and
        /// the direction converted by EnumUtils.ToSqlValue. When aGlobalCodeTo is omitted, Dapper
        /// sends GlobalCodeTo as a database NULL. The abort check runs before the connection opens;
        /// other failures are logged, and the connection is closed in every case.
        /// </summary>
        private void RunCloseOldSessionInternal(int aOlderThenMonth, string aGlobalCodeFrom, EReplicationSessionDirection aDirection, EReplicationModel aModel, string aGlobalCodeTo = null)
        {
            try
            {
                ReplicationConnection.ThrowAbortReplicationIfExistsRDwhAppLock();

                string replicationModel = Enum.GetName(typeof(EReplicationModel), aModel);
                string directionValue = EnumUtils.ToSqlValue(aDirection);
                ReplicationConnection.OpenConnection();
                // The timeout is CommandTimeoutForCloseOldSession, which Dapper hands to the
                // ADO.NET command in seconds.
                ReplicationConnection.Connection.Execute("REPL_CLOSE_OLD_SESSION"
                       , new
                       {
                           OlderThenMonth = aOlderThenMonth,
                           GlobalCodeFrom = aGlobalCodeFrom,
                           Direction = directionValue,
                           Model = replicationModel,
                           GlobalCodeTo = aGlobalCodeTo
                       }
                       , commandTimeout: CommandTimeoutForCloseOldSession
                       , commandType: CommandType.StoredProcedure);
            }
            catch (AbortReplicationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ReplicationUtils.WriteLog(ex.Message);
            }
            finally
            {
                ReplicationConnection.CloseConnection();
            }
        }

        #endregion


        #region CLOSE_HOLE_IN_SESSION

        /// <summary>
        /// Закрывает сессии, перед которыми существует хотя бы одна Открытая сессия с более ранним c_NumberNub
        /// </summary>
        public void RunCloseHoleInSession(ReplicationManagerArg aArg)
        {
            // Returns without any progress events unless Hole is requested.
            if (!aArg.ReplicationCloseSession.Contains(EReplicationCloseSession.Hole))
            {
                return;
            }

            var changes = new ReplicationManagerProgressEventArgs("Закрытие \"Дыр\" в сессиях...");
            this.OnProgressStart(changes);

            int iChangeItem = 0;
            // Same progress arithmetic as the old-session close: directions × models × partners
            // from the Expanded lists.
            int iMaxChangeItem = aArg.ExpandedReplicationSessionDirectionList().Count * aArg.ExpandedReplicationModelList().Count * aArg.ExpandedPartnerList().Count;

            string myGlobalCode = ReplicationConfigManager.Me.GLOBAL_CODE;
            string centerGlobalCode = ReplicationConfigManager.Center.GLOBAL_CODE;

            var directions = aArg.TotalReplicationSessionDirectionList();
            var models = aArg.TotalReplicationModelList();
            var partners = aArg.TotalPartnerList();

            foreach (var dir in directions)
            {
                foreach (var mod in models)
                {
                    // Same center special case: one DCT_FOR_ALL call from this node with no
                    // target.
                    if (ReplicationConfigManager.IsCenter && dir == EReplicationSessionDirection.Export && mod == EReplicationModel.DCT)
                    {
                        // Когда DCT_FOR_ALL
                        this.OnProgressItem(changes.Update(myGlobalCode, ToPercent(iMaxChangeItem, ++iChangeItem)));
                        RunCloseHoleInSessionInternal(myGlobalCode, dir, EReplicationModel.DCT_FOR_ALL);
                    }
                    else
                    {
                        foreach (string partner in partners)
                        {
                            this.OnProgressItem(changes.Update(partner, ToPercent(iMaxChangeItem, ++iChangeItem)));

                            // From and to codes are swapped by direction exactly as in the
                            // old-session close.
                            if (dir == EReplicationSessionDirection.Export)
                            {
                                RunCloseHoleInSessionInternal(myGlobalCode, dir, mod, partner);
                            }

                            if (dir == EReplicationSessionDirection.Import)
                            {
                                RunCloseHoleInSessionInternal(partner, dir, mod, myGlobalCode);
                            }
                        }
                    }
                }
            }

            this.OnProgressEnd(changes.Update("Закрытие \"Дыр\" в сессиях - Выполнено.", 0));
        }

        /// <summary>
        /// Same shape as RunCloseOldSessionInternal, but it calls REPL_CLOSE_HOLE_IN_SESSION with
        /// no age parameter and uses CommandTimeoutForCloseHoleInSession.
        /// </summary>
        private void RunCloseHoleInSessionInternal(string aGlobalCodeFrom, EReplicationSessionDirection aDirection, EReplicationModel aModel, string aGlobalCodeTo = null)
        {
            try
            {
                ReplicationConnection.ThrowAbortReplicationIfExistsRDwhAppLock();

                string replicationModel = Enum.GetName(typeof(EReplicationModel), aModel);
                string directionValue = EnumUtils.ToSqlValue(aDirection);
                ReplicationConnection.OpenConnection();
                ReplicationConnection.Connection.Execute("REPL_CLOSE_HOLE_IN_SESSION"
                       , new
                       {
                           GlobalCodeFrom = aGlobalCodeFrom,
                           Direction = directionValue,
                           Model = replicationModel,
                           GlobalCodeTo = aGlobalCodeTo
                       }
                       , commandTimeout: CommandTimeoutForCloseHoleInSession
                       , commandType: CommandType.StoredProcedure);
            }
            catch (AbortReplicationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ReplicationUtils.WriteLog(ex.Message);
            }
            finally
            {
                ReplicationConnection.CloseConnection();
            }
        }

        #endregion


        #region CLEAR_STORAGE

        /// <summary>
        /// Вызывает перенос закрытых локальных сессий в локальный архив
        /// </summary>
        /// <param name="aArg"></param>
        private static void RunClearStorage(ReplicationManagerArg aArg = null)
        {
            // Delegates to the shared m_Bl with the argument Execute received.
            // AbortReplicationException propagates; anything else is logged.
            try
            {
                m_Bl.RunClearStorage(aArg);
            }
            catch (AbortReplicationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ReplicationUtils.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// Вызывает перенос закрытых локальных сессий в локальный архив
        /// </summary>
        /// <param name="aArg"></param>
        public void CleareLocalStorage(ReplicationManagerArg aArg)
        {
            // Not called by Execute. Unlike the close steps, it iterates the raw
            // ReplicationSessionDirections, ReplicationModels and Partners collections.
            var changes = new ReplicationManagerProgressEventArgs("Очистка локального хранилища...");
            this.OnProgressStart(changes);

            int iChangeItem = 0;
            // With an empty Partners collection the total is 0, so ToPercent reports 0 for every
            // item, and only the center DCT_FOR_ALL case does any work.
            int iMaxChangeItem = aArg.ReplicationSessionDirections.Count * aArg.ReplicationModels.Count * aArg.Partners.Count;

            string myGlobalCode = ReplicationConfigManager.Me.GLOBAL_CODE;

            foreach (EReplicationSessionDirection dir in aArg.ReplicationSessionDirections)
            {
                foreach (var mod in aArg.ReplicationModels)
                {
                    if (ReplicationConfigManager.IsCenter && dir == EReplicationSessionDirection.Export && mod == EReplicationModel.DCT)
                    {
                        // Когда DCT_FOR_ALL
                        this.OnProgressItem(changes.Update(myGlobalCode, ToPercent(iMaxChangeItem, ++iChangeItem)));
                        // Direction is fixed to Export here, which equals dir because of the
                        // condition above.
                        CleareLocalStorageInternal(myGlobalCode, EReplicationSessionDirection.Export, EReplicationModel.DCT_FOR_ALL);
                    }
                    else
                    {
                        foreach (string partner in aArg.Partners)
                        {
                            this.OnProgressItem(changes.Update(partner, ToPercent(iMaxChangeItem, ++iChangeItem)));
                            if (dir == EReplicationSessionDirection.Export)
                            {
                                CleareLocalStorageInternal(myGlobalCode, dir, mod, partner);
                            }

                            if (dir == EReplicationSessionDirection.Import)
                            {
                                CleareLocalStorageInternal(partner, dir, mod, myGlobalCode);
                            }
                        }
                    }
                }
            }

            // Ends with a new args object instead of updating the one used for progress.
            this.OnProgressEnd(new ReplicationManagerProgressEventArgs("Очистка локального хранилища - Выполнено."));
        }

        /// <summary>
        /// Вызывает перенос закрытых локальных сессий в локальный архив для заданного направления (Export | Import) репликации (из A в B | из B в A)
        /// </summary>
        private void CleareLocalStorageInternal(string aGlobalCodeFrom
                                               , EReplicationSessionDirection aDirection
                                               , EReplicationModel aModel
                                               , string aGlobalCodeTo = null)
        {
            // Searches only the top level of LocalStorePath, so the Archive subfolder that files
            // are moved into is not scanned again.
            string localPath = ReplicationConfigManager.LocalStorePath;

            var di = new DirectoryInfo(localPath);
            string smartPattern = ReplicationConfigManager.GetSearchPattern(EReplicationSessionFileType.Session, aGlobalCodeFrom, aModel, aDirection, aGlobalCodeTo);
            FileInfo[] fis = di.GetFiles(smartPattern, SearchOption.TopDirectoryOnly);
            foreach (FileInfo fi in fis)
            {
                // File names that FileSession cannot parse are skipped without touching the
                // database.
                FileSession fileSession = new FileSession(fi.Name);
                if (!fileSession.IsOK)
                {
                    continue;//	Не является имен. объектом репликации
                }

                DbSession dbSession = DbSession.Create(fileSession);
                // The database state decides the fate of the file. NONE (which GetSessionStatus
                // also returns when no row or an empty state is found), RESP_OK and IMP_OK send it
                // to the archive; RESP_ERR and any state not listed leave it in place.
                EReplicationSessionState sessionState = GetSessionStatus(dbSession);
                switch (sessionState)
                {
                    case EReplicationSessionState.NONE:
                    case EReplicationSessionState.RESP_OK:
                    case EReplicationSessionState.IMP_OK:
                        //  Пакет принят (ReceiveResponse) или Получ. ответ (ReceiveSession) или Закрыт в RunCloseOldSession
                        MoveFileFromLocalStoreToArchive(fi); //  В Архив
                        break;
                    case EReplicationSessionState.RESP_ERR:
                        break; // Игнор
                }
            }
        }

        public void CleareGlobalStorage(ReplicationManagerArg aArg)
        {
            var changes = new ReplicationManagerProgressEventArgs("Очистка глобального хранилища...");
            this.OnProgressStart(changes);

            // Import entries count toward this total, but the loop below does no work for them.
            int iMaxChangeItem = aArg.ReplicationSessionDirections.Count * aArg.ReplicationModels.Count * aArg.Partners.Count;
            int iChangeItem = 0;

            string myGlobalCode = ReplicationConfigManager.Me.GLOBAL_CODE;

            bool isExport = aArg.ReplicationSessionDirections.Contains(EReplicationSessionDirection.Export);
            bool isDCT = aArg.ReplicationModels.Contains(EReplicationModel.DCT);

            // At the center, when both Export and DCT are requested, DCT_FOR_ALL session files
            // from this node are archived once before the loops. This is the only place where
            // Session-type files are cleaned from the global store.
            if (ReplicationConfigManager.IsCenter && isExport && isDCT)
            {
                // Когда DCT_FOR_ALL
                this.OnProgressItem(changes.Update(myGlobalCode, ToPercent(iMaxChangeItem, ++iChangeItem)));
                CleareGlobalStorageInternal(EReplicationSessionFileType.Session, myGlobalCode, EReplicationSessionDirection.Export, EReplicationModel.DCT_FOR_ALL);
            }

            foreach (EReplicationSessionDirection dir in aArg.ReplicationSessionDirections)
            {
                foreach (var mod in aArg.ReplicationModels)
                {
                    foreach (string partner in aArg.Partners)
                    {
                        this.OnProgressItem(changes.Update(partner, ToPercent(iMaxChangeItem, ++iChangeItem)));
                        if (dir == EReplicationSessionDirection.Export)
                        {
                            // For each partner, only response (Resp) files of exports from this
                            // node to that partner are cleaned.
                            CleareGlobalStorageInternal(EReplicationSessionFileType.Resp, myGlobalCode, dir, mod, partner);
                        }
                    }
                }
            }

            this.OnProgressEnd(new ReplicationManagerProgressEventArgs("Очистка глобального хранилища - Выполнено."));
        }

        /// <summary>
        /// Вызывает перенос закрытых глобальных сессий в глобальный архив для заданного направления (Export | Import) репликации (из A в B | из B в A)
        /// </summary>
        private void CleareGlobalStorageInternal(EReplicationSessionFileType aSessionFileType
                                               , string aGlobalCodeFrom
                                               , EReplicationSessionDirection aDirection
                                               , EReplicationModel aModel
                                               , string aGlobalCodeTo = null)
        {
            // The access point name and the search pattern both derive from the same file type,
            // codes, model and direction. The parameters are logged before any work starts, so
            // each cleaned location can be traced in the log.
            string accessPointName = ReplicationConfigManager.GetGlobalStoreAcceessPointName(aSessionFileType, aGlobalCodeFrom, aModel, aDirection, aGlobalCodeTo);
            var apm = new AccessPointManager(accessPointName);
            string smartPattern = ReplicationConfigManager.GetSearchPattern(aSessionFileType, aGlobalCodeFrom, aModel, aDirection, aGlobalCodeTo);
            ReplicationUtils.WriteLog("CleareGlobalStorageInternal with: ");
            ReplicationUtils.WriteLog("Pattern:{0}, SessionFileType:{1}, From:{2}, Model:{3}, Direction:{4}, To:{5} ", smartPattern, aSessionFileType, aGlobalCodeFrom, aModel, aDirection, aGlobalCodeTo);
            try
            {
                // StartSession sits inside the try, and EndSession runs in finally on every path.
                // Any exception, AbortReplicationException included, is logged in full and ends
                // the scan of this location, but the calling loop continues with the next partner.
                apm.StartSession();
                List<string> fis = apm.GetFilesValided(smartPattern);
                int cnt = 0;
                foreach (string fileName in fis)
                {
                    cnt++;
                    // Logs a running counter such as "3/10" together with the file name.
                    ReplicationUtils.WriteLog("{0}/{1}, File:{2}", cnt, fis.Count, fileName);
                    FileSession fileSession = new FileSession(fileName);
                    if (!fileSession.IsOK)
                    {
                        continue;//	Не является имен. объектом репликации
                    }

                    DbSession dbSession = DbSession.Create(fileSession);
                    // A file is also skipped when the DbSession built from its name is not OK,
                    // before any database lookup.
                    if (!dbSession.IsOK)
                    {
                        continue;
                    }

                    EReplicationSessionState sessionState = GetSessionStatus(dbSession);
                    // Same state rule as the local store: NONE, RESP_OK and IMP_OK are archived;
                    // RESP_ERR and every other state are logged as skipped and left in the global
                    // store.
                    switch (sessionState)
                    {
                        case EReplicationSessionState.NONE:
                        case EReplicationSessionState.RESP_OK:
                        case EReplicationSessionState.IMP_OK:
                            //  Пакет принят (ReceiveResponse) или Получ. ответ (ReceiveSession) или Закрыт в RunCloseOldSession
                            ReplicationUtils.WriteLog("  MoveToArchive, SessionState:{0}", sessionState);
                            MoveFileFromGlobalStoreToArchive(apm, fileName); //  В Архив
                            break;
                        case EReplicationSessionState.RESP_ERR:
                        default:
                            ReplicationUtils.WriteLog("  Skip, SessionState:{0}", sessionState);
                            break; // Игнор
                    }
                }

            }
            catch (Exception ex)
            {
                ReplicationUtils.WriteLog("{0}", ex);
            }
            finally
            {
                apm.EndSession();
            }
        }

        #endregion

        /// <summary>
        /// Each helper builds a fresh REPLICATION_CONFIG_BL and returns its result directly, using
        /// neither m_Bl nor the connection handling above.
        /// </summary>
        public static List<REPLICATION_CONFIG> GetReplicationConfig()
        {
            var rcBl = new REPLICATION_CONFIG_BL();
            return rcBl.List();
        }
        /// <summary>
        /// aReplConfGlobalCode defaults to null and is forwarded unchanged.
        /// </summary>
        public static List<REPLICATION_CONFIG> GetActiveReplicationConfigAndNotSelf(string aReplConfGlobalCode = null)
        {
            var rcBl = new REPLICATION_CONFIG_BL();
            return rcBl.ListActiveAndNotSelf(aReplConfGlobalCode);
        }

        public static REPLICATION_CONFIG GetReplicationConfigSelf()
        {
            var rcBl = new REPLICATION_CONFIG_BL();
            return rcBl.LoadSelf();
        }

        public static REPLICATION_CONFIG GetReplicationConfigCenter()
        {
            var rcBl = new REPLICATION_CONFIG_BL();
            return rcBl.LoadCenter();
        }

        /// <summary>
        /// Empty; m_Bl and ReplicationConnection are left as they are.
        /// </summary>
        public void Dispose()
        {

        }


        #region INTERNAL



        /// <summary>
        /// Passed as Dapper commandTimeout, which ADO.NET counts in seconds: 6000 s (100 minutes)
        /// for each close procedure and 30 s for each session-state query. These are mutable
        /// statics shared by all instances.
        /// </summary>
        private static int CommandTimeoutForCloseOldSession = 6000;
        private static int CommandTimeoutForCloseHoleInSession = 6000;
        private static int CommandTimeoutForGetSessionStatus = 30;

        /// <summary>
        /// Guards against division by zero and truncates toward zero. Example: iMax 7 and iCur 3
        /// give 100.0 × 3 / 7 = 42.86, returned as 42; iMax 0 always gives 0.
        /// </summary>
        private int ToPercent(int iMax, int iCur)
        {
            return (int)(iMax == 0 ? 0 : 100.0 * iCur / iMax);
        }

        /// <summary>
        /// Targets Archive\&lt;year-month&gt; under LocalStorePath, using the current local date
        /// and creating the folder if needed. The session file and its same-named ".crc" companion
        /// are handled in turn: an existing target is deleted, the session file is copied, and the
        /// source is deleted. The ".crc" file is deleted without being copied.
        /// </summary>
        private void MoveFileFromLocalStoreToArchive(FileInfo aFileInfo)
        {
            string localPath = ReplicationConfigManager.LocalStorePath;
            string LocalPathArchive = Path.Combine(localPath, "Archive");
            string LocalPathArchiveDated = Path.Combine(LocalPathArchive, DateTime.Now.ToString("yyyy-MM"));
            if (!Directory.Exists(LocalPathArchiveDated))
            {
                Directory.CreateDirectory(LocalPathArchiveDated);
            }

            var smovs = new List<string>();
            smovs.Add(aFileInfo.Name);

            // GetFileNameWithoutExtension drops only the last extension, so "S.part.dat" yields
            // the companion name "S.part.crc".
            string fileName = Path.GetFileNameWithoutExtension(aFileInfo.Name);
            smovs.Add(fileName + ".crc");

            foreach (string smov in smovs)
            {
                string source = Path.Combine(aFileInfo.DirectoryName, smov);
                string target = Path.Combine(LocalPathArchiveDated, smov);
                if (File.Exists(target))
                {
                    // Attributes are reset to Normal first because File.Delete refuses read-only
                    // files.
                    File.SetAttributes(target, FileAttributes.Normal);
                    File.Delete(target);
                }

                if (File.Exists(source) && !source.EndsWith(".CRC", StringComparison.InvariantCultureIgnoreCase))
                {
                    // File.Copy without overwrite fails on an existing target, which is why the
                    // target was deleted just above.
                    File.Copy(source, target);
                }

                // The source is removed after the copy, and also when no copy was made, as in the
                // ".crc" case.
                if (File.Exists(source))
                {
                    File.SetAttributes(source, FileAttributes.Normal);
                    File.Delete(source);
                }
            }
        }


        /// <summary>
        /// Uses the same archive folder and two-name list as the local version, but the source
        /// comes from the access point. Each name is looked up by file name only, received into the
        /// local archive folder (except the ".crc" file), then deleted from the access point.
        /// </summary>
        private void MoveFileFromGlobalStoreToArchive(AccessPointManager apm, string aFileName)
        {
            string localPath = ReplicationConfigManager.LocalStorePath;
            string LocalPathArchive = Path.Combine(localPath, "Archive");
            string LocalPathArchiveDated = Path.Combine(LocalPathArchive, DateTime.Now.ToString("yyyy-MM"));
            if (!Directory.Exists(LocalPathArchiveDated))
            {
                Directory.CreateDirectory(LocalPathArchiveDated);
            }
            var smovs = new List<string>();
            smovs.Add(Path.GetFileName(aFileName));

            string fileName = Path.GetFileNameWithoutExtension(aFileName);
            smovs.Add(fileName + ".crc");

            foreach (string smov in smovs)
            {
                // Each name has its own try, so a failure on the session file does not stop the
                // ".crc" step. Exceptions here are swallowed without logging.
                try
                {
                    string source = smov;
                    // Only the name part of the source goes into the target path, so every file
                    // lands directly in the dated archive folder.
                    string target = Path.Combine(LocalPathArchiveDated, Path.GetFileName(smov));
                    if (File.Exists(target))
                    {
                        File.SetAttributes(target, FileAttributes.Normal);
                        File.Delete(target);
                    }

                    if (!source.EndsWith(".CRC", StringComparison.InvariantCultureIgnoreCase) && apm.Exists(source))
                    {
                        apm.Receive(source, target, false);
                    }

                    if (apm.Exists(source))
                    {
                        apm.Delete(source);
                    }
                }
                catch (Exception ex)
                {
                    var ss = ex.Message;
                }
            }
        }

        /// <summary>
        /// Maps a parsed session file to its stored state through the shared
        /// ReplicationConnection.Connection. DCT_FOR_ALL responses are looked up per responding
        /// contractor in REPLICATION_SESSION_RESPONCE; every other file matches a
        /// REPLICATION_SESSION row by number, model, direction and both contractor codes.
        /// </summary>
        private EReplicationSessionState GetSessionStatus(DbSession aDbSession)
        {
            string sessionState;
            // DCT_FOR_ALL sessions are created above without a target code, so a response is
            // identified by the responding contractor instead of ID_CONTRACTOR_TO_GLOBAL.
            if (aDbSession.IsResponce && aDbSession.REPLICATION_MODEL == "DCT_FOR_ALL")
            {
                sessionState = ReplicationConnection.Connection.ExecuteScalar<string>(@"SELECT TOP 1 RSR.SESSION_STATE
    FROM
        REPLICATION_SESSION RS
        INNER JOIN REPLICATION_SESSION_RESPONCE RSR ON RSR.ID_REPLICATION_SESSION = RS.ID_REPLICATION_SESSION
        LEFT  JOIN REPLICATION_CONFIG RC ON RC.ID_CONTRACTOR_GLOBAL = RSR.ID_CONTRACTOR_GLOBAL
    WHERE 
         RS.SESSION_NUMBER = @SESSION_NUMBER
        AND RS.REPLICATION_MODEL = @REPLICATION_MODEL
        AND RS.DIRECTION = @DIRECTION
        AND RS.ID_CONTRACTOR_FROM_GLOBAL = @ID_CONTRACTOR_FROM_GLOBAL
        AND RSR.ID_CONTRACTOR_GLOBAL = @RESPONCE_FROM_ID_CONTRACTOR_GLOBAL
",
                                new
                                {
                                    aDbSession.SESSION_NUMBER,
                                    aDbSession.REPLICATION_MODEL,
                                    aDbSession.DIRECTION,
                                    aDbSession.ID_CONTRACTOR_FROM_GLOBAL,
                                    RESPONCE_FROM_ID_CONTRACTOR_GLOBAL = aDbSession.RESPONCE_FROM_ID_CONTRACTOR_GLOBAL,
                                },
                                commandTimeout: CommandTimeoutForGetSessionStatus,
                                commandType: CommandType.Text);
            }
            else
            {
                sessionState = ReplicationConnection.Connection.ExecuteScalar<string>(@"SELECT TOP 1 SESSION_STATE
    FROM REPLICATION_SESSION
    WHERE 
         SESSION_NUMBER = @SESSION_NUMBER
        AND REPLICATION_MODEL = @REPLICATION_MODEL
        AND DIRECTION = @DIRECTION
        AND ID_CONTRACTOR_FROM_GLOBAL = @ID_CONTRACTOR_FROM_GLOBAL
        AND ID_CONTRACTOR_TO_GLOBAL = @ID_CONTRACTOR_TO_GLOBAL
",
                                new
                                {
                                    aDbSession.SESSION_NUMBER,
                                    aDbSession.REPLICATION_MODEL,
                                    aDbSession.DIRECTION,
                                    aDbSession.ID_CONTRACTOR_FROM_GLOBAL,
                                    aDbSession.ID_CONTRACTOR_TO_GLOBAL,
                                },
                                commandTimeout: CommandTimeoutForGetSessionStatus,
                                commandType: CommandType.Text);
            }

            // No matching row (null) or an empty string maps to NONE, which both cleanup methods
            // treat as archivable.
            if (String.IsNullOrEmpty(sessionState))
            {
                return EReplicationSessionState.NONE;
            }

            // Enum.Parse is case-sensitive and throws ArgumentException for text that names no
            // EReplicationSessionState member.
            return (EReplicationSessionState)Enum.Parse(typeof(EReplicationSessionState), sessionState);
        }

        #region EVENT

        /// <summary>
        /// Initialized with empty delegates, so raising them needs no null check and works with no
        /// subscribers. Handlers run synchronously on the calling thread, inside the cleanup loops.
        /// </summary>
        public event Action<ReplicationManagerProgressEventArgs> ProgressStart = delegate { };
        public event Action<ReplicationManagerProgressEventArgs> ProgressEnd = delegate { };
        public event Action<ReplicationManagerProgressEventArgs> ProgressItem = delegate { };

        private void OnProgressStart(ReplicationManagerProgressEventArgs e) { ProgressStart(e); }
        private void OnProgressEnd(ReplicationManagerProgressEventArgs e) { ProgressEnd(e); }
        private void OnProgressItem(ReplicationManagerProgressEventArgs e) { ProgressItem(e); }

        #endregion

        #endregion
    }
}
