/*
 * Adds the goods selected in the plugin's first grid to a group chosen in GoodsGroupForm, then
 * refreshes the grid.
 */
using System.Windows.Forms;
using ralraRex.CommonEx.Base;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.Dictionary.Client.Actions.Goods
{
    public class StockGoodsAddGroup : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var f = new GoodsGroupForm(ShowMode.Add);
            f.ShowDialog();
            if (f.DialogResult != DialogResult.OK || f.SelectedItem == null)
                return;
            // Rows come from Grid(0) rather than from gridController, so the selection of the
            // form's first grid is used whichever grid invoked the action.
            var rows = gridController.PluginForm.Grid(0).SelectedRows();

            // Group id 0 is rejected with a message before anything is saved.
            if (f.SelectedItem.Id == 0)
            {
                Logger.ShowInfo("Невозможно добавить товар в общую группу. Выберите конкретную группу");
                return;
            }

            GOODS_2_GROUP_BL blGrp = new GOODS_2_GROUP_BL(); 
            blGrp.Save(rows, f.SelectedItem.Id, f.SelectedItem.Id);

            gridController.RefreshData();

        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return gridController.PluginForm.Grid(0).SelectedRow() != null;
        }
    }
}
