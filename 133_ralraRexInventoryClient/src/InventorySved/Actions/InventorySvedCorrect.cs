/*
 * Grid action that opens a new InventorySvedCorrectForm for the selected row's id. It is enabled
 * only for rows whose DOC_STATE is SAVE. Unlike the base action, it never reuses a form that is
 * already open.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Inventory.Client.InventorySved.Actions
{
	public class InventorySvedCorrect : IPluginGridAction
	{
		public void Execute(IGridController grid, DataRow row)
		{
			var form = new InventorySvedCorrectForm();
			form.Initialize(grid.RowGuid());
			AppManager.RegisterForm(form);
			form.Show();
		}

		public bool IsEnabled(IGridController grid, DataRow row)
		{
			return grid != null && row != null &&
			       Utils.GetString(row, "DOC_STATE") == "SAVE";
		}
	}
}
