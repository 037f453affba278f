/*
 * Sends outgoing sessions for a model through Replication_BL.SendSessions under the SessionSend
 * lock, taken without waiting. The finally block releases the lock and connection and restores
 * tracing and the cursor. A separate step then runs the transport Export and Delete, but only when
 * sending finished without an exception and the transport setting is on. Transport failures are
 * only logged.
 */
using System;
using System.Windows.Forms;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.TracePanel;
using ralraRex.Replication;

namespace ReplicationUI
{
    public class SendSessionAll : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            EReplicationModel replModel = EReplicationModel.None;
            Execute(gridController, row, replModel);
        }

        public void Execute(IGridController gridController, DataRow row, EReplicationModel replModel)
        {
            // Set only at the end of the try block, so a missing lock, an abort or any error
            // leaves it false and skips the transport step.
            bool isTransferExchangeSessions = false;
            try
            {
                TraceController.Enabled = true;

                if (gridController != null) gridController.PluginForm.SetCursorWait();

                string res;
                if (!ReplicationConnection.SetAppLockWithWait(EReplicationLockResource.SessionSend, out res, 0))
                {
                    MessageBox.Show(res, "Репликация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                Replication_BL biz = new Replication_BL(true);
                biz.SendSessions(replModel, true);

                if (gridController != null)
                    gridController.RefreshData();

                isTransferExchangeSessions = true;
            }
            catch (ReplicationLib.AbortReplicationException ex)
            {
                // Abort exceptions show an info message and are not rethrown, so a caller such as
                // ReplicationExchange does not receive them from here.
                ReplicationLib.ReplLog.ShowInfo(ex.Message, 60000);
            }
            catch (Exception e)
            {
                // Non-abort errors are logged and shown, and the transport step is then skipped.
                ReplicationUtils.WriteLog(e.ToString());
                MessageBox.Show(e.Message, "Репликация", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Also runs after the early return on a failed lock.
                ReplicationConnection.ReleaseAppLock(EReplicationLockResource.SessionSend);
                ReplicationConnection.CloseConnection(EReplicationLockResource.SessionSend);
                TraceController.Enabled = false;
                if (gridController != null) gridController.PluginForm.SetCursorNormal();
            }

            try
            {
                if (isTransferExchangeSessions)
                {
                    bool executeTransport = Replication_BL.IsExecuteTransportOnUiAction();
                    if (executeTransport)
                    {
                        ReplicationTransportLib.ReplicationTransportWrapper wrapper = new ReplicationTransportLib.ReplicationTransportWrapper((string)null);
                        // Export runs before Delete; if Export throws, Delete is skipped and the
                        // error is logged.
                        wrapper.Export();
                        wrapper.Delete();
                    }
                }
            }
            catch (Exception e)
            {
                ReplicationUtils.WriteLog(e.ToString());
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return ReplicationLib.UtilsEx.HasReplication();
        }

        #endregion
    }
}
