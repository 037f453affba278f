/*
 * Releases the request lock on a parent internet order in NEW, NEW_AUTOLOCKED, SAVE or WAIT state
 * by calling InternetOrderReleaseLockToRequest, then refreshes that row.
 */
using System;
using System.Linq;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.InternetOrder.Client
{
    /// <summary>
    /// Высвобождает блокировку заказа, т.к. запроса заказа от сайта не может быть, когда заказ есть на сервере.
    /// </summary>
    public class InternetOrderReleaseLockByRequest : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            INTERNET_ORDER_BL BL = new INTERNET_ORDER_BL();
            // The release is done entirely by the business layer. The client only refreshes the
            // row afterwards to show the new lock state.
            BL.InternetOrderReleaseLockToRequest(gridController.RowGuid(row));
            gridController.RefreshRow(gridController.RowGuid(row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            if (row == null)
            {
                return false;
            }
            // The same states and parent rule as the prereserve and reserve-clear actions.
            string[] canReleaseStates = new[] { "NEW", "NEW_AUTOLOCKED", "SAVE", "WAIT" };

            var idInternetOrder = Utils.GetGuid(row["ID_INTERNET_ORDER_GLOBAL"]);
            var idInternetOrderParent = Utils.GetGuid(row["ID_INTERNET_ORDER_PARENT_GLOBAL"]);

            // Выполнение дочерних интернет-заказов запрещено
            return InternetOrderValidation.IsOrderParent(idInternetOrder, idInternetOrderParent)
                && canReleaseStates.Contains(Utils.GetString(row["DOCUMENT_STATE"]));
        }
    }
}
