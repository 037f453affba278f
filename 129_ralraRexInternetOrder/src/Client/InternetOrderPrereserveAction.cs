/*
 * Picks lots for a parent internet order. It calls FindLotOnStoreOfRobot with true, and if the
 * order is then ready for processing, moves it to PROC with the discount CalcDiscount returns for
 * the freshly loaded order. Offered for parent orders in NEW, NEW_AUTOLOCKED, SAVE or WAIT state.
 */
using System;
using System.Linq;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using System.Data;
using System.Windows.Forms;

namespace ralraRex.InternetOrder.Client
{
    /// <summary>
    /// Подбор партий
    /// </summary>
    public class InternetOrderPrereserveAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            INTERNET_ORDER_BL BL = new INTERNET_ORDER_BL();

            BL.FindLotOnStoreOfRobot(gridController.RowGuid(row), true);

            // Checked after the lot search so that lots found just now count toward readiness.
            if (BL.IsInternetOrderReadyForProcess(gridController.RowGuid(row)))
            {
                // Loaded after the search, so the discount is computed on the updated items.
                var order = BL.Load(gridController.RowGuid(row));
                BL.SetDocState_PROC(gridController.RowGuid(row), BL.CalcDiscount(order), null);
            }

            // The row is refreshed whether or not the order moved to PROC.
            gridController.RefreshRow(gridController.RowGuid(row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            if (row == null)
            {
                return false;
            }
            string[] canProcStates = new[] { "NEW", "NEW_AUTOLOCKED", "SAVE", "WAIT" };

            var idInternetOrder = Utils.GetGuid(row["ID_INTERNET_ORDER_GLOBAL"]);
            var idInternetOrderParent = Utils.GetGuid(row["ID_INTERNET_ORDER_PARENT_GLOBAL"]);

            // Выполнение дочерних интернет-заказов запрещено
            return InternetOrderValidation.IsOrderParent(idInternetOrder, idInternetOrderParent)
                && canProcStates.Contains(Utils.GetString(row["DOCUMENT_STATE"]));
        }
    }
}
