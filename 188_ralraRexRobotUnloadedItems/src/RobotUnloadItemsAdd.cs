/*
 * Grid action that opens the editor on a fresh container in Add mode; it is always enabled and
 * ignores the clicked row.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.RobotUnloadedItems
{
    public class RobotUnloadItemsAdd : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            RobotUnloadedItemsController objController = new RobotUnloadedItemsController(gridController);
            // The cast throws InvalidCastException if Load returns anything other than a
            // ROBOT_UNLOADED.
            ROBOT_UNLOADED data = (ROBOT_UNLOADED) objController.Load(null, EEditMode.Add);
            objController.ObjectEdit(data, EEditMode.Add);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
