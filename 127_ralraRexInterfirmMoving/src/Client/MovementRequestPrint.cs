/*
 * Grid action that passes the selected row to MovementRequestController.Print. It is enabled
 * whenever a row is selected, whatever its DOC_STATE.
 */
using System.Data;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.InterfirmMoving.Client
{
    public class MovementRequestPrint : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var gObject = new MovementRequestController(gridController);
            gObject.Print(new DataRowItem(gridController, row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
