/*
 * Entry point for the inventory task. Without a license for the SK_AUTOMATION module, it shows a
 * "No rights" error and stops. Otherwise it loads the INVENTORY_SESSION plugin view, limits it to
 * single selection, registers it with the application manager and shows it modelessly.
 */
using System.Windows.Forms;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.StockFilter.New;

namespace ralraRex.Inventory.Client.InventorySession
{
    /// <summary>
    /// Плагин вызова задачи Инвентаризация
    /// </summary>
    public class InventorySessionPluginModule : IPluginModule
    {
        public void Execute()
        {
            if (!LicenseChecker.TryModuleLicensed(LicensedModules.SK_AUTOMATION))
            {
                MessageBox.Show("Отсутствуют права", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            PluginFormView uiForm = AppManager.GetPluginView("INVENTORY_SESSION");
            uiForm.SelectMode = ESelectMode.Single;
            AppManager.RegisterForm(uiForm, "");
            uiForm.Show();
        }
    }
}
