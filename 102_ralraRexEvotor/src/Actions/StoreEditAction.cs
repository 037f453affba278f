/*
 * Links the selected Evotor store to a store that the user picks as one row in the STORE plugin
 * view, saving its long ID_STORE against the row's GUID. It then resets the store's last export
 * timestamp and warns the user before refreshing the grid.
 */
using ralraRex.Evotor.Exchange.Managers;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ralraRex.Evotor.Actions
{
    public class StoreEditAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var idStore = gridController.RowGuid(row);

            using (var form = AppManager.GetPluginView("STORE"))
            {
                // Any of these early returns skips the update, the warning and the grid refresh.
                if (form.Show(ESelectMode.Single) == DialogResult.Cancel)
                    return;
                if (form.GridControllers.Count <= 0)
                    return;
                var rowStore = form.GridControllers[0].SelectedRows().FirstOrDefault();
                if (rowStore == null)
                    return;
                var ID_STORE = rowStore.Field<long>("ID_STORE");

                StoreDataManager manager = new StoreDataManager(null);
                manager.UpdateF3TailStore(idStore, ID_STORE);
                // The stored last export timestamp for this store is set to 0 right after the
                // store link changes.
                manager.UpdateLastExportTimestamp(idStore, 0);
            }
            // Tells the user that the store was changed, that data for this store must be cleared
            // in the data exchange window, and that the clearing must be checked on the Evotor
            // cash register.
            MessageBox.Show("Склад был изменен. Для продолжения работы необходимо выполнить очистку данных в окне \"Обмен данными\" по данному складу и проверить корректность очистки на кассе Эвотор.", "Внимание!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return (row != null);
        }
    }
}
