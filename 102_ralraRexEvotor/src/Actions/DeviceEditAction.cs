/*
 * Links the selected Evotor device to a cash register that the user picks as one row in the
 * CASH_REGISTER plugin view. It reads that register's ID and saves it against the device's GUID
 * through DeviceDataManager, then refreshes the grid.
 */
using ralraRex.Evotor.Exchange.Managers;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ralraRex.Evotor.Actions
{
    public class DeviceEditAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var idDevice = gridController.RowGuid(row);

            using (var form = AppManager.GetPluginView("CASH_REGISTER"))
            {
                // Cancel, a view with no grid controllers, or no selected row each return early,
                // so neither the link nor the grid is updated.
                if (form.Show(ESelectMode.Single) == DialogResult.Cancel)
                    return;
                if (form.GridControllers.Count <= 0)
                    return;
                var rowCashRegister = form.GridControllers[0].SelectedRows().FirstOrDefault();
                if (rowCashRegister == null)
                    return;
                // The cash register key is read as a long, while the device is identified by the
                // grid row's GUID.
                var ID_CASH_REGISTER = rowCashRegister.Field<long>("ID_CASH_REGISTER");

                DeviceDataManager manager = new DeviceDataManager(null);
                manager.UpdateF3TailCashRegister(idDevice, ID_CASH_REGISTER);
            }
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return (row != null);
        }
    }
}
