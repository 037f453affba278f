/*
 * Opens the delivery-list form as a modal dialog to create a list. On OK it refreshes the grid and
 * selects the new list by its id. The action is enabled whether or not a row is selected.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.InternetOrderDeliveryList.BusinessLogic;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;

namespace ralraRex.InternetOrderDeliveryList.Client
{
    public class DeliveryListAddAction : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            using (FrmDeliveryList frm = new FrmDeliveryList())
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // The id is read while the form is still alive, before the using block
                    // disposes it, and before the refresh replaces the grid rows.
                    Guid subdocId = frm.DataSource.ID_INTERNET_ORDER_DELIVERY_LIST_GLOBAL;
                    gridController.RefreshData();

                    // A list without an id is not selected, which keeps the lookup from running on
                    // Guid.Empty; the cast below throws if the controller is not a GridController.
                    if (subdocId != Guid.Empty)
                    {
                        ((GridController)gridController).SelectRowByGuid(subdocId);
                    }
                }
            }
        }

        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
