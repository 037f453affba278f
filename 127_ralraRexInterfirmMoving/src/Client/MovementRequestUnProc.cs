/*
 * Grid action that hands the selected row to MovementRequestController.UnProc.
 */
using System.Data;
using System.Text;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.InterfirmMoving.Client
{
    public class MovementRequestUnProc : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var movementController = new MovementRequestController(gridController);
            movementController.UnProc(new DataRowItem(gridController, row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled for "PROC" rows whose ID_CONTRACTOR_FROM equals ID_CONTRACTOR_SELF, the same
            // contractor rule that Proc and CreateMovement use.
            return row != null && 
                MetaData.Core.Utils.GetString(row, "DOC_STATE") == "PROC" &&
                MetaData.Core.Utils.GetLong(row, "ID_CONTRACTOR_FROM") == MetaData.Core.Utils.GetLong(row, "ID_CONTRACTOR_SELF");
        }
    }
}
