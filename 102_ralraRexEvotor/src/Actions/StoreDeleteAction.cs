/*
 * Grid action that deletes the Evotor store of the selected row, looked up by the row's GUID,
 * through StoreDataManager and then refreshes the grid; it is enabled only when a row is selected.
 */
using ralraRex.Evotor.Exchange.Managers;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.Evotor.Actions
{
    public class StoreDeleteAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var idStore = gridController.RowGuid(row);

            StoreDataManager manager = new StoreDataManager(null);
            manager.Delete(idStore);

            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return (row != null);
        }
    }
}
