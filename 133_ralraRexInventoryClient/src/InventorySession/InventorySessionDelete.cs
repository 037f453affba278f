using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Inventory.Client.InventorySession
{
	/// <summary>
	/// Плагин удаления инвентаризационной сессии
	/// </summary>
	public class InventorySessionDelete : IPluginGridAction
	{
		readonly INVENTORY_SESSION_BL _bl = new INVENTORY_SESSION_BL();

        public void Execute(IGridController grid, DataRow row)
		{
            // The grid is refreshed only after the delete call returns, so it shows the new state.
            _bl.Delete(Utils.GetGuid(row["ID_INVENTORY_SESSION_GLOBAL"]));

			grid.PluginForm.RefreshForm();
		}

		/// <summary>
		/// Кнопка Удалить доступна только для сохраненной инвентаризационной сессии
		/// </summary>
		public bool IsEnabled(IGridController grid, DataRow row)
		{
			// Only state "SAVE" may be deleted; a deleted session has state "DEL" and offers
			// Restore instead.
			return grid != null && row != null && Utils.GetString(row["DOC_STATE"]) == "SAVE";
		}
	}
}
