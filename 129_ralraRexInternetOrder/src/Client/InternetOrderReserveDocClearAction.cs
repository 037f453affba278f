/*
 * Clears the reserve document of a parent internet order in NEW, NEW_AUTOLOCKED, SAVE or WAIT
 * state through ReserveDocClear, then refreshes that row.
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
    /// Очищает реквест интернет-заказа
    /// </summary>
    public class InternetOrderReserveDocClearAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            INTERNET_ORDER_BL BL = new INTERNET_ORDER_BL();
            // There is no confirmation, so the clear runs as soon as the action is invoked.
            BL.ReserveDocClear(gridController.RowGuid(row));
            gridController.RefreshRow(gridController.RowGuid(row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            if (row == null)
            {
                return false;
            }
            // Matches the states used by the prereserve and lock-release actions, so all three are
            // offered together.
            string[] canClearStates = new[] { "NEW", "NEW_AUTOLOCKED", "SAVE", "WAIT" };
            
            var idInternetOrder = Utils.GetGuid(row["ID_INTERNET_ORDER_GLOBAL"]);
            var idInternetOrderParent = Utils.GetGuid(row["ID_INTERNET_ORDER_PARENT_GLOBAL"]);

            // Выполнение дочерних интернет-заказов запрещено
            return InternetOrderValidation.IsOrderParent(idInternetOrder, idInternetOrderParent)
                && canClearStates.Contains(Utils.GetString(row["DOCUMENT_STATE"]));
        }
    }
}
