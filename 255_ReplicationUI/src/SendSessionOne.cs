/*
 * Exports the single outgoing session in the selected row through ReplicationManager, refreshes
 * that row, and then optionally runs the transport Export and Delete. Abort exceptions are shown
 * as information and still lead to the success message. Other exceptions are logged and shown as
 * errors, and the method then returns.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.Replication;
using ReplicationLib;

namespace ReplicationUI
{
    public class SendSessionOne : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            try
            {
                Guid id = gridController.RowGuid(row);
                ReplicationManager m = new ReplicationManager();
                m.ExportSessionsByIdReplicationSession(id);
                
                gridController.RefreshRow(id);

                // The transport runs after the row refresh, so a transport failure reaches the
                // general handler and suppresses the success message although
                // ExportSessionsByIdReplicationSession already returned.
                bool executeTransport = Replication_BL.IsExecuteTransportOnUiAction();
                if (executeTransport)
                {
                    ReplicationTransportLib.ReplicationTransportWrapper wrapper = new ReplicationTransportLib.ReplicationTransportWrapper((string)null);
                    wrapper.Export();
                    wrapper.Delete();
                }
            }
            catch (AbortReplicationException ex)
            {
                ReplLog.ShowInfo(ex.Message, 60000);
            }
            catch (Exception e)
            {
                ReplicationUtils.WriteLog(e.ToString());
                MessageBox.Show(e.Message, "Репликация", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Not shown when sending failed with a general error.
            MessageBox.Show("Сессия отправлена!", "Сообщение", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            Guid id = ralraRex.MetaData.Core.Utils.GetGuid(row, "ID_REPLICATION_SESSION");
            string direction = ralraRex.MetaData.Core.Utils.GetString(row, "DIRECTION");
            string model = ralraRex.MetaData.Core.Utils.GetString(row, "REPLICATION_MODEL_E");
            // Requires a session id, DIRECTION equal to EXP, and a model of DCT, DCT_FOR_ALL or
            // DOC; for example, an IMP row or any other model string disables the action.
            return id != Guid.Empty && direction == "EXP" && (model == "DCT" || model == "DCT_FOR_ALL" || model == "DOC");
        }

        #endregion
    }
}
