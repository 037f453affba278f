/*
 * Grid action that opens an empty RegionsItemForm without blocking and remembers the grid
 * controller. When that form closes with DialogResult.OK, the whole grid is reloaded. The action
 * is always enabled, even with no row selected.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.EShop.Views;
using ralraRex.MetaData.Core;

namespace ralraRex.EShop.Actions.Regions
{
    public class Add : IPluginGridAction
    {
        /// <summary>
        /// Вызов метода добавления параметра
        /// </summary>
        /// <param name="gridController">Контроллер</param>
        /// <param name="row">Строка в таблице</param>
        public void Execute(IGridController gridController, DataRow row)
        {
            _controller = gridController;
            var itemForm = new RegionsItemForm();
            itemForm.Show();
            itemForm.FormClosed += form_FormClosed;
        }

        /// <summary>
        /// Kept so the close handler, which only receives the form, can reach the grid; a later
        /// Execute overwrites it.
        /// </summary>
        IGridController _controller;
        void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            var form = sender as Form;
            if (form != null && form.DialogResult == DialogResult.OK && _controller != null)
            {
                _controller.RefreshData();
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
