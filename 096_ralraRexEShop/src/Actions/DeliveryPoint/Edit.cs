/*
 * Opens the delivery point form filled through Init with the grid's current row guid, and reloads
 * the grid when the form closes with OK. Init runs before Show, so the form is filled before it
 * appears. The close handler is attached after Show and reads the controller saved in the field.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.EShop.Data.Managers;
using ralraRex.EShop.Views;
using ralraRex.MetaData.Core;

namespace ralraRex.EShop.Actions.DeliveryPoint
{
    public class Edit : IPluginGridAction
    {

        private IGridController _controller;

        private void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (((Form)sender).DialogResult == DialogResult.OK && _controller != null)
            {
                _controller.RefreshData();
            }
        }

        public void Execute(IGridController gridController, DataRow row)
        {
            _controller = gridController;
            var guid = _controller.RowGuid();

            var form = new DeliveryPointItemForm(new DeliveryPointDataManager());
            form.Init(guid);
            form.Show();
            form.FormClosed += form_FormClosed;

        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
