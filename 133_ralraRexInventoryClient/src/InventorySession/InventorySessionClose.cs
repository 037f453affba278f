/*
 * Grid action that closes the selected inventory session. It passes the row's global session id to
 * a modal close form and refreshes the grid only when the form returns OK. The action is enabled
 * only while the row's CLOSED value is a database null.
 */
using System;
using System.Windows.Forms;
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Inventory.Client.InventorySession
{
	/// <summary>
	/// Плагин закрытия инвентаризационной сессии
	/// </summary>
	public class InventorySessionClose : IPluginGridAction
	{
		public void Execute(IGridController grid, DataRow row)
		{
            using (InventorySessionCloseForm form = new InventorySessionCloseForm())
			{
                // Initialize must run before ShowDialog so the form knows which session to close.
                form.Initialize(Utils.GetGuid(row["ID_INVENTORY_SESSION_GLOBAL"]));

                if (form.ShowDialog() == DialogResult.OK)
				{
					grid.PluginForm.RefreshForm();
				}
			}
		}

		/// <summary>
		/// Кнопка Закрыть доступна только для незакрытой инвентаризационной сессии
		/// </summary>
		public bool IsEnabled(IGridController grid, DataRow row)
		{
			return grid != null && row != null && row["CLOSED"] == DBNull.Value;
		}
	}
}
