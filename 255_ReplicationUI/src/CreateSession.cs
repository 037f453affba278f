/*
 * Builds outgoing replication sessions from a grid action. It takes the SessionExport application
 * lock without waiting, runs PrepareSessions for the chosen model, and refreshes the grid if one
 * is given. Abort exceptions are shown as information and any other exception as an error. The
 * finally block releases the lock, closes the SessionExport connection and turns tracing off, so
 * these steps run on success and on failure alike. ReplicationExchange calls the three-argument
 * overload with a specific model.
 */
using System;
using System.Windows.Forms;
using System.Data;

using ralraRex.MetaData.Core;
using ralraRex.Replication;
using ReplicationLib.Client;
using ralraRex.MetaData.TracePanel;
using ReplicationLib;
using DevExpress.XtraEditors;


namespace ReplicationUI
{
    public class CreateSession : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(bool createOnly)
        {
            // Both grid and row are null here, so the refresh step is skipped and the model ends
            // up as None.
            Execute(null, null);
        }

        /// <summary>
        /// Создать сессию
        /// </summary>
        /// <param name="gridController"></param>
        /// <param name="row"></param>
        public void Execute(IGridController gridController, DataRow row)
        {
            EReplicationModel replModel = EReplicationModel.None;
            Execute(gridController, row, replModel);
        }

        public void Execute(IGridController gridController, DataRow row, EReplicationModel replModel)
        {
            try
            {
                TraceController.Enabled = true;

                string res;
                // On a false result the message in res is shown before returning; the finally
                // block still releases the lock and closes the connection.
                if (!ReplicationConnection.SetAppLockWithWait(EReplicationLockResource.SessionExport, out res, 0))
                {
                    MessageBox.Show(res, "Репликация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                PrepareSessions exp = new PrepareSessions(replModel);
                exp.PrepareAndCreate();

                if (gridController != null)
                    gridController.RefreshData();
            }
            catch (AbortReplicationException ex)
            {
                ReplLog.ShowInfo(ex.Message, 60000);
            }
            catch (Exception ex)
            {
                ReplLog.ShowError(ex);
            }
            finally
            {
                ReplicationConnection.ReleaseAppLock(EReplicationLockResource.SessionExport);
                ReplicationConnection.CloseConnection(EReplicationLockResource.SessionExport);
                TraceController.Enabled = false;
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return ReplicationLib.UtilsEx.HasReplication();
        }

        #endregion
    }
}
