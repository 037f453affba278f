/*
 * Grid action that runs a snapshot import through a progress form and then refreshes the grid.
 * Tracing stays on while it runs. Nothing is taken from the selected row; the row only decides
 * whether the action is enabled.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.TracePanel;

using ralraRex.Replication;

using ReplicationLib.Snapshot;


namespace ReplicationUI.Snapshot
{
    public class SnapshotImport: IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            try
            {
                // The finally block switches tracing off again even if the import form throws.
                TraceController.Enabled = true;
                SnapshotImportProgressForm progressDialog = new SnapshotImportProgressForm();
                progressDialog.ShowDialog();

                // The null check lets Execute run without a grid; the refresh happens whatever
                // result the form returned.
                if (gridController != null)
                    gridController.RefreshData();
            }
            finally
            {
                TraceController.Enabled = false;
            }
        }

        /// <summary>
        /// Доступен если
        /// Репликация
        /// сам Филиал
        /// Репликация не спящая
        /// модель выгрузки не "Центр"
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            if (gridController == null || row == null) return false;

            bool isCenter = Replication_BL.ReplConfigSelfIsCenter();
            var sleep = Utils.GetBool(row, "IS_REPLICATION_NETWORK");
            // The comparison is exact and case-sensitive, so only the value CENTER counts as the
            // center model.
            var isInModelCenter = Utils.GetString(row, "EXPORT_MODEL").Equals("CENTER");

            // Counterpart of export: enabled only when replication exists, this node is not the
            // center, IS_REPLICATION_NETWORK is false and the export model is not CENTER.
            return ReplicationLib.UtilsEx.HasReplication() && !isCenter && !sleep && !isInModelCenter;
        }
        #endregion
    }
}
