/*
 * Grid action that reverses processing of the selected document and refreshes only that row. It is
 * enabled only for rows in state PROC, the state the process action leads to.
 */
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Inventory.Client.InventorySved.Actions
{
	public class InventorySvedUnproc : IPluginGridAction
	{
		public void Execute(IGridController grid, DataRow row)
		{
			var bl = new INVENTORY_SVED_BL();
			bl.Unproc(grid.RowGuid());
			grid.RefreshRow(grid.RowGuid());
		}

		public bool IsEnabled(IGridController grid, DataRow row)
		{
			return grid != null && row != null && Utils.GetString(row, "DOC_STATE") == "PROC";
		}
	}
}
