/*
 * Opens a new ReplicationSessionTelemetryForm as a modal dialog, ignoring grid and row; the action
 * is enabled whenever UtilsEx.HasReplication returns true.
 */
using System.Windows.Forms;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.Replication;
using ReplicationUI.Telemetry;

namespace ReplicationUI
{
    public class ShowReplicationSessionTelemetryFormAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            ReplicationSessionTelemetryForm frm = new ReplicationSessionTelemetryForm();
            frm.ShowDialog();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return ReplicationLib.UtilsEx.HasReplication();
        }

        #endregion
    }
}
