/*
 * Reloads the grid's data on demand, and is enabled whether or not a row is selected.
 */
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;

namespace ralraRex.InternetOrderDeliveryList.Client
{
    public class DeliveryListRefreshAction : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            gridController.RefreshData();
        }

        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
