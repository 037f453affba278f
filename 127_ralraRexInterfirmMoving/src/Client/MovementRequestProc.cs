/*
 * Grid action that hands the selected row to MovementRequestController.Proc.
 */
using System.Data;
using System.Text;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.InterfirmMoving.Client
{
    public class MovementRequestProc : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var movementController = new MovementRequestController(gridController);
            movementController.Proc(new DataRowItem(gridController, row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled only for "PREP" rows whose sending contractor ID_CONTRACTOR_FROM equals
            // ID_CONTRACTOR_SELF. Unlike Prepare, no system option widens this check.
            return row != null && 
                MetaData.Core.Utils.GetString(row, "DOC_STATE") == "PREP" &&
                MetaData.Core.Utils.GetLong(row, "ID_CONTRACTOR_FROM") == MetaData.Core.Utils.GetLong(row, "ID_CONTRACTOR_SELF");
        }
    }
}
