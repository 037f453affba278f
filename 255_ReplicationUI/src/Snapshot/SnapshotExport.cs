/*
 * Grid action that exports a snapshot for the selected contractor repository. A settings form
 * picks the snapshot configuration, and a progress form then runs the export with the repository
 * id and that configuration. Tracing stays switched on for the whole action.
 */
using System;
using System.Data;
using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.TracePanel;

using ralraRex.Replication;

using ReplicationLib.Snapshot;


namespace ReplicationUI.Snapshot
{
    public class SnapshotExport : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            try
            {
                // Tracing is enabled before any form opens, and the finally block turns it off
                // again even if a form throws or the user cancels.
                TraceController.Enabled = true;

                Guid contractorRepositoryId = gridController.RowGuid();
                // The same row Guid goes to both forms, so the settings and the export refer to
                // one repository.
                ReplicationSnapshotExportSettingForm dialog = new ReplicationSnapshotExportSettingForm(contractorRepositoryId);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    SnapshotExportProgressForm progressDialog = new SnapshotExportProgressForm(contractorRepositoryId, dialog.ReplicationSnapShotConfig);
                    progressDialog.ShowDialog();
                }
            }
            finally
            {
                TraceController.Enabled = false;
            }
        }

        /// <summary>
        /// Доступен если:
        /// репликация
        /// запись не САМ (выгрузить можно только себе)
        /// сам является ЦОД
        /// запись активна
        /// репликация не спящая
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            if (gridController == null || row == null) return false;

            var self = Utils.GetBool(row, "IS_SELF");
            var active = Utils.GetBool(row, "IS_ACTIVE");
            var isCenter = Replication_BL.ReplConfigSelfIsCenter();
            var sleep = Utils.GetBool(row, "IS_REPLICATION_NETWORK");

            // All five conditions must hold: replication is present, the row is not IS_SELF, this
            // node is the center, the row is IS_ACTIVE, and IS_REPLICATION_NETWORK is false. For
            // example, an active non-self row with IS_REPLICATION_NETWORK true stays disabled.
            return ReplicationLib.UtilsEx.HasReplication() && !self && isCenter && active && !sleep;
        }
        #endregion
    }
}
