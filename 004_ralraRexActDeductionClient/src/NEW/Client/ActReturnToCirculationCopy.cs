/*
 * Creates a new return-to-circulation document from the selected row, wrapping it in a DataRowItem
 * and opening the controller's editor in AddFromPrototype mode.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.ActDeduction.Client.NEW.Client;
using ralraRex.Gardelia;
namespace ralraRex.ActDeduction.Client.NEW.Client
{
    public class ActReturnToCirculationCopy : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            var controller = new ActReturnToCirculationController(gridController);
            controller.Edit(new DataRowItem(gridController, row), EEditMode.AddFromPrototype);
        }

        /// <summary>
        /// A selected row is required because it is the prototype passed to Edit.
        /// </summary>
        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }

    }

}
