/*
 * Grid action that validates and then processes the selected document while it is in state SAVE.
 * The validator runs before Proc, and a failed validation stops the action. After Proc, any
 * non-blank text from WarningDisassembling is shown as a warning, and only the processed row is
 * refreshed. Any exception along the way is shown as an error message instead of propagating.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Inventory.Client.InventorySved.Actions
{
	public class InventorySvedProc : IPluginGridAction
	{
		public void Execute(IGridController grid, DataRow row)
		{
			try
			{
				var bl = new INVENTORY_SVED_BL();

				var guid = grid.RowGuid();
				var validator = new InventorySvedValidator(guid, bl);
				if (!validator.Validate())
				{
					return;
				}
				bl.Proc(grid.RowGuid());
				var msg = bl.WarningDisassembling(guid);
				if (!string.IsNullOrWhiteSpace(msg))
				{
					MessageBox.Show(msg, "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				grid.RefreshRow(guid);
			}
			catch (Exception ex)
			{
				ValidationUtils.ShowError(ex.Message);
			}
		}

		public bool IsEnabled(IGridController grid, DataRow row)
		{
			return grid != null && row != null && Utils.GetString(row, "DOC_STATE") == "SAVE";
		}
	}
}
