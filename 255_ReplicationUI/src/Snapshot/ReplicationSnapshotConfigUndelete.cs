/*
 * Grid action that restores a deleted snapshot configuration, using the controller's current row
 * id, and refreshes the grid without asking for confirmation.
 */
using System;
using System.Data;

using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.TracePanel;


using ReplicationLib.Snapshot;

namespace ReplicationUI.Snapshot
{
	public class ReplicationSnapshotConfigUndelete : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			Guid id = gridController.RowGuid();
			
			ReplicationSnapshotConfig_BL.Undelete(id);
			gridController.RefreshData();
			
		}

        /// <summary>
        /// Можно восстанавливать удаленные записи
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {

            // Mirror of the delete and edit rule: since no date is below DateTime.MinValue, any
            // non-null row enables exactly one of undelete or delete.
            return row != null && Utils.GetDate(row, "DATE_DELETED") > DateTime.MinValue;
        }

		#endregion
	}
}
