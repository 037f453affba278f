/*
 * Opens the delivery-list form for the selected list's id. The grid is reloaded only when the
 * dialog returns OK, so a cancelled edit leaves the displayed rows as they were. It is enabled
 * only when a row is selected.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;

namespace ralraRex.InternetOrderDeliveryList.Client
{
    public class DeliveryListEditAction : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            System.Guid id = gridController.RowGuid(row);
            
            using (FrmDeliveryList frm = new FrmDeliveryList())
            {
                if (frm.ShowDialog(id) == DialogResult.OK)
                {
                    gridController.RefreshData();
                }
            }   
        }

        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return row!=null;
        }
    }
}
