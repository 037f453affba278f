/*
 * Opens an empty delivery point form without waiting for it, and reloads the whole grid that
 * launched it when the form closes with an OK result. The controller is kept in a field because
 * the close handler runs later, after Execute has returned.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.EShop.Data.Managers;
using ralraRex.EShop.Views;
using ralraRex.MetaData.Core;

namespace ralraRex.EShop.Actions.DeliveryPoint
{
    public class Add : IPluginGridAction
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
            var form = new DeliveryPointItemForm(new DeliveryPointDataManager());
            form.Show();
            form.FormClosed += form_FormClosed;
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Adding needs no selected row, so this action is always enabled.
            return true;
        }
    }
}
