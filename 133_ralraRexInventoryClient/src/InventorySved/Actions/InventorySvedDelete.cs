/*
 * Grid action that deletes the selected row's document through the business layer and then reloads
 * the whole grid. It is enabled only for rows in state SAVE.
 */
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Inventory.Client.InventorySved.Actions
{
	public class InventorySvedDelete : IPluginGridAction
	{
		public void Execute(IGridController grid, DataRow row)
		{
			var bl = new INVENTORY_SVED_BL();
			bl.Delete(grid.RowGuid());
			grid.RefreshData();
		}

		public bool IsEnabled(IGridController grid, DataRow row)
		{
			return grid != null && row != null && Utils.GetString(row, "DOC_STATE") == "SAVE";
		}
	}
}
