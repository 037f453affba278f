/*
 * Grid action that hands the selected row to MovementRequestController.UnPrepare.
 */
using System.Data;
using System.Text;
using ralraRex.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.InterfirmMoving.Client
{
    public class MovementRequestUnPrepare : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var movementController = new MovementRequestController(gridController);
            movementController.UnPrepare(new DataRowItem(gridController, row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Mirrors Prepare's rule one state later. DOC_STATE must be "PREP", and either
            // ID_CONTRACTOR_TO equals ID_CONTRACTOR_SELF or SysOption.IsSelfContractorCO is set,
            // so anyone allowed to prepare a request may also undo it.
            return row != null && 
                    MetaData.Core.Utils.GetString(row, "DOC_STATE") == "PREP" && 
                    (MetaData.Core.Utils.GetLong(row, "ID_CONTRACTOR_TO") == MetaData.Core.Utils.GetLong(row, "ID_CONTRACTOR_SELF") 
                    || SysOption.IsSelfContractorCO);
        }
    }
}
