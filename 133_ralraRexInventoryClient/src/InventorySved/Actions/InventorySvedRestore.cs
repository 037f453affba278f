/*
 * Grid action that restores the selected document through the business layer and reloads the whole
 * grid. It is enabled only for rows in state DEL, the state the delete action does not accept.
 */
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Inventory.Client.InventorySved.Actions
{
	public class InventorySvedRestore : IPluginGridAction
	{
		public void Execute(IGridController grid, DataRow row)
		{
			var bl = new INVENTORY_SVED_BL();
			bl.Restore(grid.RowGuid());
			grid.RefreshData();
		}

		public bool IsEnabled(IGridController grid, DataRow row)
		{
			return grid != null && row != null && Utils.GetString(row, "DOC_STATE") == "DEL";
		}
	}
}
