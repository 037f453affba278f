/*
 * Sends the selected delivery list to the courier procedure by its id and then reloads the grid.
 * It is enabled only when a row is selected.
 */
using System;
using System.Data;
using ralraRex.InternetOrderDeliveryList.BusinessLogic;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;

namespace ralraRex.InternetOrderDeliveryList.Client
{
    public class DeliveryListSendAction : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            // Any exception from reading the id, sending or refreshing is caught here and shown to
            // the user instead of being passed to the caller; a failed send leaves the grid
            // unrefreshed.
            try
            {
                System.Guid id = gridController.RowGuid(row);

                InternetOrderDeliveryListBl bl = new InternetOrderDeliveryListBl();

                bl.SendToCourier(id);
                gridController.RefreshData();
            }
            catch (Exception ex)
            {
                MessageBoxEx.ShowErr(ex.Message);
            }
        }

        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }

    }
}
