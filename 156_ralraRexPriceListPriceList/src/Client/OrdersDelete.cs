using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.PriceList.PriceList.Client
{
    /// <summary>
    /// Deletes the selected order; only an order in state NEW may still be changed.
    /// </summary>
    public class OrdersDelete : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            new OrdersController(gridController).Del(new DataRowItem(gridController, row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null && Utils.GetString(row, "DOC_STATE") == "NEW";
        }
    }
}
