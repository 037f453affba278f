/*
 * Grid action that asks a new MovementRequestController to create a movement from the selected
 * request row.
 */
using System.Data;
using System.Text;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.InterfirmMoving.Client
{
    public class MovementRequestCreateMovement : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var gObject = new MovementRequestController(gridController);
            gObject.CreateMovement(new DataRowItem(gridController, row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled only for a "PROC" row whose ID_CONTRACTOR_FROM equals ID_CONTRACTOR_SELF.
            // For example, FROM 5 with SELF 5 enables it, and FROM 7 with SELF 5 does not.
            return row != null && MetaData.Core.Utils.GetString(row, "DOC_STATE") == "PROC"
                && MetaData.Core.Utils.GetLong(row, "ID_CONTRACTOR_FROM") == MetaData.Core.Utils.GetLong(row, "ID_CONTRACTOR_SELF")
                ;
        }
    }
}
