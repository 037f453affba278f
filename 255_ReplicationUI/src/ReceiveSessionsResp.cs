/*
 * Receives response sessions. An optional transport Import runs first, and its failures are only
 * logged. Then a ReplicationManager run is made with a single Response action for the None model.
 * Abort exceptions show an info message, and the finally block restores the cursor and refreshes
 * the grid when one is given. Unlike ReceiveSessions, no application lock or tracing is set here.
 */
using System;
using System.Windows.Forms;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.Replication;
using ReplicationTransportLib;
using ReplicationLib;


namespace ReplicationUI
{
    public class ReceiveSessionsResp : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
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
            catch (Exception e)
            {
                ReplicationUtils.WriteLog(e.ToString());
            }

            try
            {
                if (gridController != null) gridController.PluginForm.SetCursorWait();

                ReplicationManagerArg arg = new ReplicationManagerArg();
                // Add pairs the Response action with the None model; this is the only entry handed
                // to Execute.
                arg.Add(EReplicationAction.Response, EReplicationModel.None);
                ReplicationManager m = new ReplicationManager();
                m.Execute(arg);
            }
            catch (AbortReplicationException ex)
            {
                ReplLog.ShowInfo(ex.Message, 60000);
            }
            finally
            {
                if (gridController != null)
                {
                    gridController.PluginForm.SetCursorNormal();
                    gridController.RefreshData();
                }
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return ReplicationLib.UtilsEx.HasReplication();
        }

        #endregion
    }
}
