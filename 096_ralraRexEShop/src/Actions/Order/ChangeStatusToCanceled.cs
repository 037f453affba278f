/*
 * Cancels an order after a confirmation dialog whose default button is the second one (No), so
 * pressing Enter does not cancel. On Yes, the order manager cancels the order by the current row
 * guid and that row is refreshed.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.EShop.Data.Managers;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.MetaData.Core;

namespace ralraRex.EShop.Actions.Order
{
    public class ChangeStatusToCanceled : IPluginGridAction
    {
        /// <summary>
        /// These are the status codes from which cancelling is offered. IsEnabled checks the row's
        /// STATUS against them, widening the int to long for the comparison.
        /// </summary>
        private readonly long[] _allowedStatuses = {
            30,
            32,
            33,
        };

        public void Execute(IGridController gridController, DataRow row)
        {
            var result = MessageBox.Show("Вы действительно хотите отменить заказ? Данное действие необратимо.",
                string.Format("Отмена заказа {0}", ralraRex.MetaData.Core.Utils.GetString(row, "EXTERNAL_ID")),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

            if (result == DialogResult.Yes)
            {
                var guid = gridController.RowGuid();

                var manager = new EShopOrderDataManager();
                manager.Cancel(guid);

                gridController.RefreshRow(guid);
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null &&
                   _allowedStatuses.Contains(ralraRex.MetaData.Core.Utils.GetInt(row, "STATUS"));
        }
    }
}
