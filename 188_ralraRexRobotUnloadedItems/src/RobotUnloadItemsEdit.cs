/*
 * Grid action that loads a container in Edit mode and fills it with unloaded items for the grid's
 * selected rows. It then opens that container for editing, and is enabled only when a row is
 * given.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.RobotUnloadedItems
{
    public class RobotUnloadItemsEdit : IPluginGridAction
    {
        void IPluginGridAction.Execute(IGridController gridController, DataRow row)
        {
            RobotUnloadedItemsController objController = new RobotUnloadedItemsController(gridController);
            ROBOT_UNLOADED data = (ROBOT_UNLOADED)objController.Load(null, EEditMode.Edit);
            // Items come from the grid's whole selection rather than the single row argument.
            data.Items.AddRange(new RobotUnloadedItemsBL().GetUnloadedItems(gridController.SelectedRows()));
            objController.ObjectEdit(data, EEditMode.Edit);
        }

        bool IPluginGridAction.IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
