/*
 * Grid action that wraps the given grid row in a DataRowItem and passes it to the controller's
 * Delete; it is enabled only when a row is present.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.RobotUnloadedItems
{
    public class RobotUnloadItemsRemove : IPluginGridAction
    {
        void IPluginGridAction.Execute(IGridController gridController, DataRow row)
        {
            RobotUnloadedItemsController objController = new RobotUnloadedItemsController(gridController);
            // Only the passed row is deleted, not the wider grid selection.
            DataRowItem data = new DataRowItem(gridController,row);
            objController.Delete(data);
        }

        bool IPluginGridAction.IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
