/*
 * Imports incoming replication sessions. First, when Replication_BL.IsExecuteTransportOnUiAction
 * allows it, the transport wrapper's Import runs; its failures are only logged or shown as
 * information, so loading still proceeds. Then, under the SessionImport lock taken without
 * waiting, Replication_BL.ReceiveSessions loads the sessions for the given model. The finally
 * block releases the lock and runs the REPL_RUN_TASK_AFTER_IMPORT procedure on
 * ReplicationConnection.Connection before closing that connection.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.TracePanel;
using ralraRex.Replication;
using ReplicationTransportLib;
using ReplicationLib;

namespace ReplicationUI
{
    public class ReceiveSessions : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            EReplicationModel replModel = EReplicationModel.None;
            Execute(gridController, row, replModel);
        }

        public void Execute(IGridController gridController, DataRow row, EReplicationModel replModel)
        {
            try
            {

                bool executeTransport = Replication_BL.IsExecuteTransportOnUiAction();
                if (executeTransport)
                {
                    ReplicationTransportLib.ReplicationTransportWrapper wrapper = new ReplicationTransportLib.ReplicationTransportWrapper((string)null);
                    wrapper.Import();
                }
            }
            catch (AbortReplicationException ex)
            {
                ReplLog.ShowInfo(ex.Message, 60000);
            }
            catch (Exception e)
            {
                ReplicationUtils.WriteLog(e.ToString());
            }

            // Exceptions from this block are not caught here, so after the finally block they
            // reach the caller, such as ReplicationExchange.
            try
            {
                TraceController.Enabled = true;
                if (gridController != null) gridController.PluginForm.SetCursorWait();

                string res;
                if (!ReplicationConnection.SetAppLockWithWait(EReplicationLockResource.SessionImport, out res, 0))
                {
                    MessageBox.Show(res, "Репликация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Returning here still runs the finally block, so REPL_RUN_TASK_AFTER_IMPORT
                    // is executed even when the lock was not obtained.
                    return;
                }

                Replication_BL biz = new Replication_BL(true);
                biz.ReceiveSessions(replModel, null);

                if (gridController != null)
                    gridController.RefreshData();
            }
            finally
            {
                ReplicationConnection.ReleaseAppLock(EReplicationLockResource.SessionImport);

                // Called after the lock is released but before CloseConnection, because the
                // procedure uses ReplicationConnection.Connection.
                RunTaskAfterImport();

                ReplicationConnection.CloseConnection(EReplicationLockResource.SessionImport);
                TraceController.Enabled = false;
                if (gridController != null) gridController.PluginForm.SetCursorNormal();
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return ReplicationLib.UtilsEx.HasReplication();
        }

        #endregion

        /// <summary>
        /// Запуск ОЧЕРЕДИ заданий, импортированную из другого филиала. 
        /// (Таблица REPL_RUN_TASK_QUEUE)
        /// (Процедура запускается у получателя, после того, как он проимпортировал сессию.)
        /// </summary>
        private void RunTaskAfterImport()
        {
            try
            {
                using (SqlCommand cmd = new SqlCommand("REPL_RUN_TASK_AFTER_IMPORT", ReplicationConnection.Connection))
                {
                    // CommandTimeout is in seconds, so the procedure may run for up to 15 minutes;
                    // any error is logged and never rethrown.
                    cmd.CommandTimeout = 900;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.ExecuteNonQuery();
                }

            }
            catch (Exception e)
            {
                ReplicationUtils.WriteLog("{0}", e);
                ReplicationUtils.WriteLog("Ошибка выполнения процедуры: REPL_RUN_TASK_AFTER_IMPORT");
            }
        }
    }
}
