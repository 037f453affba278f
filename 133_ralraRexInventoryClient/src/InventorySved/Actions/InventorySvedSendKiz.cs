/*
 * Grid action that sends the selected document's KIZ records through the business layer. Execute
 * calls SendKiz only after CanExecute approves. CanExecute shows an error and refuses when
 * automatic sending is switched on, or when the row no longer allows sending. It also refuses,
 * with no message, when the plugin form or its INVENTORY_SVED_KIZ grid is missing.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.Inventory.Client.InventorySved.Actions
{
	public class InventorySvedSendKiz : IPluginGridAction
	{
		public bool IsEnabled(IGridController grid, DataRow row)
		{
			return grid != null && row != null && row.GetBool("CAN_SEND_KIZ");
		}

		public void Execute(IGridController grid, DataRow row)
		{
			var id = grid.RowGuid(row);
			var bl = new INVENTORY_SVED_BL();
			if (CanExecute(grid, row))
			{
				bl.SendKiz(id);
			}
		}

		public bool CanExecute(IGridController grid, DataRow row)
		{
			var bl = new INVENTORY_SVED_BL();
			//ведомости не могут быть отправлены в МДЛП в ручном режиме, если включена автоматическая отправка
			if (bl.SysOptionEnableAutoSendKiz())
			{
				ValidationUtils.ShowError("Ручная отправка в МДЛП невозможна, так как включена атоматическая отправка\r\n" +
															"  (константа \"Автоматическая отправка результатов инвентаризации в МДЛП\")");
				return false;
			}

			if (grid == null)
				return false;
			if (grid.PluginForm == null)
				return false;

			var kizGrid = grid.PluginForm.Grid("INVENTORY_SVED_KIZ");
			if (kizGrid == null)
				return false;

			// The KIZ grid is refreshed first so its row count reflects current data rather than
			// what was last loaded; an empty grid refuses with the same message.
			kizGrid.RefreshData();
			var dt = kizGrid.DataSource;
			if (dt == null)
				return false;

			var result = dt.Rows.Count > 0 && row != null && ralraRex.MetaData.Core.Utils.GetBool(row, "CAN_SEND_KIZ");
			if (!result)
			{
				ValidationUtils.ShowError("Нет КИЗ-ов для отправки в МДЛП");
			}
			return result;
		}

	}
}
