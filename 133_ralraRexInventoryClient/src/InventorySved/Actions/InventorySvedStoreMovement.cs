/*
 * Grid action that opens the LOT_MOVEMENT view as a modal dialog in record-select mode. The view's
 * first grid gets @ID_TABLE set to 24 and @ID_DOCUMENT set to the selected row's id. It is enabled
 * only for rows in state PROC.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Inventory.Client.InventorySved.Actions
{
	public class InventorySvedStoreMovement : IPluginGridAction
	{
		public void Execute(IGridController grid, DataRow row)
		{
			var form = AppManager.GetPluginView("LOT_MOVEMENT");
			form.Grid(0).SetParameterValue("@ID_TABLE", 24);
			form.Grid(0).SetParameterValue("@ID_DOCUMENT", grid.RowGuid(row));
			form.SelectMode = ESelectMode.SelectRecord;
			form.ShowDialog();
		}

		public bool IsEnabled(IGridController grid, DataRow row)
		{
			return grid != null && row != null && Utils.GetString(row, "DOC_STATE") == "PROC";
		}
	}
}
