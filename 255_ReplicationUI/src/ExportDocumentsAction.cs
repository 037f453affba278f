/*
 * Opens the ExportDocuments dialog modally and, once it closes, refreshes the grid when one is
 * supplied; the action is enabled when UtilsEx.HasReplication returns true.
 */
using System.Windows.Forms;
using System.Data;
using ralraRex.MetaData.Core;


namespace ReplicationUI
{
    public class ExportDocumentsAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            ralraRex.Replication.ExportDocuments exportDocuments;
            exportDocuments = new ralraRex.Replication.ExportDocuments();
            // ShowDialog blocks, so the refresh runs only after the dialog is closed.
            exportDocuments.ShowDialog();

            if (gridController != null)
                gridController.RefreshData();
        }

        public bool IsEnabled(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            return ReplicationLib.UtilsEx.HasReplication();
        }

        #endregion
    }
}
