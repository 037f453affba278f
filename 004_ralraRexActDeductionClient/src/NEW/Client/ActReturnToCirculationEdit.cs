/*
 * Opens the selected return-to-circulation document in the controller's editor in Edit mode,
 * passing the row wrapped as a DataRowItem.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.ActDeduction.Client.NEW.Client;
using ralraRex.Gardelia;
namespace ralraRex.ActDeduction.Client.NEW.Client
{
    public class ActReturnToCirculationEdit : InventorySessionLock
    {

        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            var controller = new ActReturnToCirculationController(gridController);
            controller.Edit(new DataRowItem(gridController, row), EEditMode.Edit);
        }

        /// <summary>
        /// Needs a selected row, since the row itself is the item being edited.
        /// </summary>
        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
