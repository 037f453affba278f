/*
 * Opens a blank store form without waiting for it, and reloads the grid once the form closes with
 * OK. The action is enabled whether or not a row is selected.
 */
using System.Windows.Forms;
using ralraRex.EShop.Views;
using ralraRex.MetaData.Core;

namespace ralraRex.EShop.Actions.Store
{
    public class Add : IPluginGridAction
    {
        /// <summary>
        /// Set by Execute and read later by the close handler.
        /// </summary>
        private IGridController _controller;

        private void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (((Form)sender).DialogResult == DialogResult.OK && _controller != null)
            {
                _controller.RefreshData();
            }
        }

        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            _controller = gridController;
            var form = new StoreForm();
            form.Show();
            form.FormClosed += form_FormClosed;
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            return true;
        }
    }
}
