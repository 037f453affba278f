/*
 * Provides a grid action that creates a new snapshot configuration. It loads the default
 * configuration for Guid.Empty and gives it a fresh id. It then opens the edit form in
 * head-and-items mode. Only when the user confirms with OK does it save the object and refresh the
 * grid. The action is always enabled.
 */
using System;
using System.Data;

using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.TracePanel;



using ReplicationLib.Snapshot;

namespace ReplicationUI.Snapshot
{
	public class ReplicationSnapshotConfigAdd : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			using ( ReplicationSnapshotConfigEditForm dialog = new ReplicationSnapshotConfigEditForm() )
			{
            	REPLICATION_SNAPSHOT_CONFIG replicationSnapshotConfig = ReplicationSnapshotConfig_BL.LoadDefaultByContractor(Guid.Empty);
            	// The new id is set before the form opens, so both the form and Save work with a
            	// record carrying this id.
            	replicationSnapshotConfig.ID_REPLICATION_SNAPSHOT_CONFIG = Guid.NewGuid();

				dialog.InitDialog("Добавление новой конфигурации начальной выгрузки", SnapshotConfigEditMode.HeadAndItems, replicationSnapshotConfig);
				if(dialog.ShowDialog() == DialogResult.OK)
				{
					ReplicationSnapshotConfig_BL.Save(replicationSnapshotConfig);
					
					gridController.RefreshData();
				}
			}
		}

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }

		#endregion
	}
}
