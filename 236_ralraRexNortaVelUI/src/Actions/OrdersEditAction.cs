/*
 * Grid action that opens the selected row's record in an edit form. When the user confirms with
 * OK, it saves the record and refreshes the grid; any other dialog result saves nothing.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.NortaVel.UI.Forms;
using System.Data;
using System.Windows.Forms;

namespace ralraRex.NortaVel.UI.Actions
{
    public class OrdersEditAction : IPluginGridAction
    {



        public void Execute(IGridController gridController, DataRow row)
        {
            var frm = new EditOrderForm();
            var id = Utils.GetGuid(row, gridController.MetaGrid.RowGuid);

            // The controller is cast to the concrete GridController, so this action works only
            // with that implementation.
            frm.Init(id, (GridController)gridController, EEditMode.Edit);

            if (frm.ShowDialog() == DialogResult.OK)
            {
                frm.Save();
                gridController.RefreshData();
            }
        }



        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
