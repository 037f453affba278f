/*
 * Grid action that starts MovementRequestController.ImportXML. It ignores the selected row, and
 * IsEnabled always returns true, so it is available even on an empty grid.
 */
using System.Data;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.InterfirmMoving.Client
{
    public class MovementRequestImportXML : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var movementController = new MovementRequestController(gridController);
            movementController.ImportXML();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
