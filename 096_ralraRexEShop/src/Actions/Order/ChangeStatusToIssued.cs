/*
 * Sets an order to Issued without asking for confirmation, then refreshes its row. Whether the
 * action is available depends on both the row's status and a grid parameter.
 */
using System.Data;
using ralraRex.EShop.Data.Managers;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.MetaData.Core;

namespace ralraRex.EShop.Actions.Order
{
    public class ChangeStatusToIssued : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var guid = gridController.RowGuid();

            var manager = new EShopOrderDataManager();
            manager.ChangeStatus(OrderStatus.Issued, guid);

            gridController.RefreshRow(guid);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // The parameter only takes effect when it is a boxed bool equal to true. A missing
            // value, a value of another type, or false leaves the decision to the status check.
            var disableActionParameter = gridController.GetParameterValue("ralraRex.EShop.Actions.Order.ChangeStatusToIssued.DisableAction");
            var disableAction = disableActionParameter as bool?;
            if (disableAction != null && disableAction.Value)
            {
                return false;
            }

            // Only Delivered orders can be issued.
            return row != null && ralraRex.MetaData.Core.Utils.GetInt(row, "STATUS") == (int)OrderStatus.Delivered;
        }
    }
}
