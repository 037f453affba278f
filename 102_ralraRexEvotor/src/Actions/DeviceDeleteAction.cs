/*
 * Grid action that deletes the Evotor device of the selected row, looked up by the row's GUID,
 * through DeviceDataManager and then refreshes the grid; it is enabled only when a row is
 * selected.
 */
using ralraRex.Evotor.Exchange.Managers;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.Evotor.Actions
{
    public class DeviceDeleteAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var idDevice = gridController.RowGuid(row);

            DeviceDataManager manager = new DeviceDataManager(null);
            manager.Delete(idDevice);

            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return (row != null);
        }
    }
}
