/*
 * Deletes the selected delivery list by its row id through the business logic, then reloads the
 * grid. It is enabled only when a row is selected. Nothing asks for confirmation, and if Delete
 * throws, the refresh is skipped.
 */
using System.Data;
using ralraRex.InternetOrderDeliveryList.BusinessLogic;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;

namespace ralraRex.InternetOrderDeliveryList.Client
{
    public class DeliveryListDeleteAction : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            System.Guid id = gridController.RowGuid(row);

            InternetOrderDeliveryListBl bl = new InternetOrderDeliveryListBl();
            bl.Delete(id);
            gridController.RefreshData();
        }

        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return row!=null;
        }
    }
}
