using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.PriceList.PriceList.Client
{
    /// <summary>
    /// Opens the selected order (by the row's Guid); one not in state NEW opens read-only.
    /// </summary>
    public class OrdersEdit : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            new OrdersController(gridController).Edit(new DataRowItem(gridController, row), EEditMode.Edit);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
