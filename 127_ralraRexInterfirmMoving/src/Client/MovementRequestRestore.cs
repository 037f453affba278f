/*
 * Grid action that calls MovementRequestController.Restore on the selected row.
 */
using System.Data;
using System.Text;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.InterfirmMoving.Client
{
    public class MovementRequestRestore : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var movementController = new MovementRequestController(gridController);
            movementController.Restore(new DataRowItem(gridController, row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Only rows in "DEL" state can be restored, while Delete is enabled only for "SAVE"
            // rows.
            return row != null && MetaData.Core.Utils.GetString(row, "DOC_STATE") == "DEL";
        }
    }
}
