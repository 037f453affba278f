/*
 * Grid action that passes the selected row to MovementRequestController.Delete, creating a new
 * controller on each click.
 */
using System.Data;
using System.Text;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.InterfirmMoving.Client
{
    public class MovementRequestDelete : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var movementController = new MovementRequestController(gridController);
            movementController.Delete(new DataRowItem(gridController, row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Only rows still in "SAVE" state can be deleted. Any other state, or no selected row,
            // disables the action.
            return row != null && MetaData.Core.Utils.GetString(row, "DOC_STATE") == "SAVE";
        }
    }
}
