/*
 * Grid action, enabled only for rows in the PROC state, that wraps the row in a DataRowItem and
 * hands it to a controller to show lot movement.
 */
using System.Text;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.Movement.Server;
using System.Data;

namespace ralraRex.Movement.Client
{
    public class ShowLotMovement : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            // A new controller is built from the grid controller on each call.
            MovementController controller = new MovementController(gridController);
            controller.ShowLotMovement(new DataRowItem(gridController, row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null && Utils.GetString(row, "DOCUMENT_STATE") == "PROC";
        }

        #endregion
    }
}
