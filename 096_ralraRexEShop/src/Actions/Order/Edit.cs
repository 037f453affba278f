/*
 * Opens the order form for the row's ID_ESHOP_ORDER and, on an OK close, refreshes only that row
 * instead of the whole grid. The guid and controller are kept in fields because the close handler
 * needs them after Execute returns, so a second Execute before the first form closes overwrites
 * both.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.EShop.Views;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.EShop.Actions.Order
{
    public class Edit : IPluginGridAction
    {
        private Guid _guidDoc = Guid.Empty;
        private IGridController _controller;

        private void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (((Form)sender).DialogResult == DialogResult.OK && _controller != null)
            {
                _controller.RefreshRow(_guidDoc);
            }
        }

        public void Execute(IGridController gridController, DataRow row)
        {
            _controller = gridController;
            _guidDoc = Utils.GetGuid(row, "ID_ESHOP_ORDER");

            var form = new OrderForm();
            form.Init(_guidDoc);
            form.Show();
            form.FormClosed += form_FormClosed;
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
