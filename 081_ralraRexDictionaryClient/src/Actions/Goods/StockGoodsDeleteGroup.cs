/*
 * Removes the goods selected in the first grid from the group identified by the clicked row,
 * without confirmation, then refreshes.
 */
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.Dictionary.Client.Actions.Goods
{
    public class StockGoodsDeleteGroup : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            GOODS_2_GROUP_BL blGrp = new GOODS_2_GROUP_BL();
            var rows = gridController.PluginForm.Grid(0).SelectedRows();
            // The group id comes from the clicked row through DataRowItem, while the goods come
            // from the selection in Grid(0).
            var dataRowItem = new DataRowItem(gridController,row );

            blGrp.Delete(rows, dataRowItem.Id);
        
            gridController.RefreshData();

        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null && gridController.PluginForm.Grid(0).SelectedRow() != null;
        }
    }
}
