using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Inventory.Client.InventorySession
{
	/// <summary>
	/// Плагин для восстановления сессии
	/// </summary>
	public class InventorySessionRestore : IPluginGridAction
	{
		readonly INVENTORY_SESSION_BL _bl = new INVENTORY_SESSION_BL();

		public void Execute(IGridController grid, DataRow row)
		{
            _bl.Restore(Utils.GetGuid(row["ID_INVENTORY_SESSION_GLOBAL"]));

			grid.PluginForm.RefreshForm();
		}

		/// <summary>
		/// Кнопка Восстановить доступна только для удаленной инвентаризационной сессии
		/// </summary>
		public bool IsEnabled(IGridController grid, DataRow row)
		{
			// Mirrors the Delete rule: only sessions in state "DEL" can be restored.
			return grid != null && row != null && Utils.GetString(row["DOC_STATE"]) == "DEL";
		}
	}
}
