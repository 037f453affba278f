/*
 * Builds a ROBOT_UNLOADED from the grid's selected rows and creates a movement from it. The action
 * is enabled only while at least one row is selected.
 */
using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.RobotUnloadedItems
{
    public class RobotUnloadItemsCreateMovement : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new RobotUnloadedItemsController(gridController);
            // The row argument is ignored; the object starts empty and its items come only from
            // the selection.
            var item = (ROBOT_UNLOADED)controller.Load(null, EEditMode.Insert);
            item.Items.AddRange(new RobotUnloadedItemsBL().GetUnloadedItems(gridController.SelectedRows()));
            controller.CreateMovement(item);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            var rows = gridController.SelectedRows();
            return rows != null && rows.Count > 0;
        }

        #endregion
    }
}
