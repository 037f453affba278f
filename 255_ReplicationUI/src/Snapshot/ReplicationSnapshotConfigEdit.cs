/*
 * Grid action that edits the selected snapshot configuration. It reloads the record by the row's
 * ID_REPLICATION_SNAPSHOT_CONFIG and opens the same form as the add action in head-and-items mode.
 * On OK it saves the edited object and refreshes the grid.
 */
using System;
using System.Data;

using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.TracePanel;


using ReplicationLib.Snapshot;

namespace ReplicationUI.Snapshot
{
	public class ReplicationSnapshotConfigEdit : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			using ( ReplicationSnapshotConfigEditForm dialog = new ReplicationSnapshotConfigEditForm() )
			{
            	Guid id = Utils.GetGuid(row, "ID_REPLICATION_SNAPSHOT_CONFIG");
            	// The record comes from storage by id rather than from the grid's columns.
            	var replicationSnapshotConfig = ReplicationSnapshotConfig_BL.Load(id);

				dialog.InitDialog("Редактирование конфигурации начальной выгрузки", SnapshotConfigEditMode.HeadAndItems, replicationSnapshotConfig);				
				dialog.Text = "Редактирование конфигурации начальной выгрузки";
				if(dialog.ShowDialog() == DialogResult.OK)
				{
					// Save receives the same instance that was passed to InitDialog, so the
					// changes the form made to it are what gets stored; on cancel nothing is
					// saved.
					ReplicationSnapshotConfig_BL.Save(replicationSnapshotConfig);
					
					gridController.RefreshData();
				}
			}
		}

        /// <summary>
        /// Можно редактировать только не удаленные записи
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Same rule as delete: only a selected row whose DATE_DELETED reads as
            // DateTime.MinValue.
            return row != null && Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue;
        }

		#endregion
	}
}
