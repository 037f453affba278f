/*
 * Grid action that opens RegionsItemForm loaded with the selected row's ID_ESHOP_REGIONS_GLOBAL.
 * When the form closes with DialogResult.OK, only that row is refreshed in the grid rather than
 * all data.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.EShop.Views;
using ralraRex.MetaData.Core;

namespace ralraRex.EShop.Actions.Regions
{
    public class Edit : IPluginGridAction
    {
        IGridController _controller;
        /// <summary>
        /// Set on every Execute and read by the close handler, so the refreshed row is the one last
        /// opened by this action instance.
        /// </summary>
        private Guid _guidDoc = Guid.Empty;

        /// <summary>
        /// Вызов метода редактирования
        /// </summary>
        /// <param name="gridController">Контроллер</param>
        /// <param name="row">Строка в таблице</param>
        public void Execute(IGridController gridController, DataRow row)
        {
            _controller = gridController;
            _guidDoc = Utils.GetGuid(row, "ID_ESHOP_REGIONS_GLOBAL");
            
            var itemForm = new RegionsItemForm();
            itemForm.Init(_guidDoc);
            itemForm.Show();
            itemForm.FormClosed += form_FormClosed;
        }

        private void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            var form = sender as Form;
            if (form != null && form.DialogResult == DialogResult.OK && _controller != null)
            {
                _controller.RefreshRow(_guidDoc);
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
