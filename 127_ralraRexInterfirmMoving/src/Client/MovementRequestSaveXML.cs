/*
 * Grid action that passes the selected row to MovementRequestController.SaveXML.
 */
using System.Data;
using System.Text;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.InterfirmMoving.Client
{
    public class MovementRequestSaveXML : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var movementController = new MovementRequestController(gridController);
            movementController.SaveXML(new DataRowItem(gridController, row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled only for "PREP" rows. No contractor is compared, so the row's sender and
            // recipient do not affect it.
            return row != null && MetaData.Core.Utils.GetString(row, "DOC_STATE") == "PREP";
        }
    }
}
