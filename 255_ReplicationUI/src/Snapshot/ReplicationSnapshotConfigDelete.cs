/*
 * Grid action that deletes the selected snapshot configuration after a yes/no prompt showing the
 * row's NAME, then refreshes the grid; any other answer changes nothing.
 */
using System;
using System.Text;
using System.Data;

using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.TracePanel;


using ReplicationLib.Snapshot;
using ReplicationLib;

namespace ReplicationUI.Snapshot
{
	public class ReplicationSnapshotConfigDelete : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			// The id comes from the grid controller, while the name shown in the prompt comes from
			// the passed row.
			Guid id = gridController.RowGuid();
			
			string name = Utils.GetString(row, "NAME");
			if ( ReplLog.Ask("Удалить: " + name) == DialogResult.Yes )
			{
				ReplicationSnapshotConfig_BL.Delete(id);
				
				gridController.RefreshData();
			}
		}

        /// <summary>
        /// Можно удалить только не удаленные записи
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled only for a selected row whose DATE_DELETED reads as DateTime.MinValue.
            return row != null && Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue;
        }

		#endregion
	}
}
