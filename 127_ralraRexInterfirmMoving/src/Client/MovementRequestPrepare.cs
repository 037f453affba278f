/*
 * Grid action that hands the selected row to MovementRequestController.Prepare.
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
    public class MovementRequestPrepare : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var movementController = new MovementRequestController(gridController);
            movementController.Prepare(new DataRowItem(gridController, row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Requires DOC_STATE "SAVE", and either the receiving contractor ID_CONTRACTOR_TO
            // equals ID_CONTRACTOR_SELF or SysOption.IsSelfContractorCO is set. With that option
            // on, a saved request for any recipient qualifies.
            return row != null && 
                    MetaData.Core.Utils.GetString(row, "DOC_STATE") == "SAVE" && 
                    (MetaData.Core.Utils.GetLong(row, "ID_CONTRACTOR_TO") == MetaData.Core.Utils.GetLong(row, "ID_CONTRACTOR_SELF")
                    || SysOption.IsSelfContractorCO);
        }
    }
}
