/*
 * Grid action, always enabled, that opens a new inventory session after a server-side check. A
 * non-blank message from CheckOpenSession stops the action: it is thrown as an exception before
 * any form is shown. Otherwise the open form runs modally, and the grid is refreshed on OK.
 */
using System;
using System.Windows.Forms;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Inventory.Client.InventorySession
{
    /// <summary>
    /// Плагин для открытия инвентаризационной сессии
    /// </summary>
    public class InventorySessionOpen : IPluginGridAction
    {
        readonly INVENTORY_SESSION_BL _bl = new INVENTORY_SESSION_BL();

        public void Execute(IGridController grid, DataRow row)
        {
            var message = _bl.CheckOpenSession();
            if (!string.IsNullOrWhiteSpace(message))
            {
                throw new Exception(message);
            }

            using (InventorySessionOpenForm form = new InventorySessionOpenForm())
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    grid.PluginForm.RefreshForm();
					// When the form reports IsPart, a "Goods moved" information box follows the
					// refresh.
					if (form.IsPart)
					{
						MessageBox.Show("Товар перемещен", "Инвентаризация", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
                }
            }
        }

        /// <summary>
        /// Кнопка Открыть доступна всегда
        /// </summary>
        public bool IsEnabled(IGridController grid, DataRow row)
        {
            return true;
        }
    }
}
