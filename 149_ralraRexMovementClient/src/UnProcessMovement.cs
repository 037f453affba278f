/*
 * Grid action, run through the InventorySessionLock base, that cancels the processing of a
 * movement. Unless the Gspo flag is set or the user is an admin, it refuses rows whose source or
 * destination store is a stock robot and shows a message instead. Otherwise a new
 * MovementController unprocesses the row. The action is enabled only for processed rows whose
 * external store markers on both sides match.
 */
using System.Data;
using System.Text;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;
using ralraRex.StockRobot;
using System.Windows.Forms;

namespace ralraRex.Movement.Client
{
    public class UnProcessMovement : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            // Either condition alone is enough to skip the robot-store check.
            if(!MovementItemUtils.Gspo && !SecurityContextEx.Context.User.Is_admin)
            {
                // Both store ids are checked, so a robot store on either side blocks the action.
                if(RobotManager.Instance.IsStockRobot(Utils.GetLong(row, "ID_STORE_TO")) ||
                    RobotManager.Instance.IsStockRobot(Utils.GetLong(row, "ID_STORE_FROM")))
                {
                    MessageBox.Show(
                            "Недостаточно прав для выполнения операции. Отменить отработку перемещения с роботизированными складами можно только под правами ГСПО/Администратор.", 
                            "Отмена отработки документа \"Перемещение\"", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
            }
            MovementController controller = new MovementController(gridController);
			controller.UnProc(new DataRowItem(gridController, row));
        }

        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            string fromExternalStore = Utils.GetString(row, "EXTERNAL_STORE_FROM");
            string toExternalStore = Utils.GetString(row, "EXTERNAL_STORE_TO");
            // A processed movement whose two external store values differ stays disabled.
            return row != null &&
                Utils.GetString(row, "DOCUMENT_STATE") == "PROC" && toExternalStore == fromExternalStore;
        }
    }
}
