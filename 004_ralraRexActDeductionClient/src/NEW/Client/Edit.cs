/*
 * Opens the selected deduction act in ActDeductionController's editor in Edit mode, passing the
 * row wrapped as a DataRowItem.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.ActDeduction.Client.NEW.Client;
using ralraRex.Gardelia;
namespace ralraRex.ActDeduction.Client.NEW.Client
{
    public class Edit : InventorySessionLock
    {

        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            var controller = new ActDeductionController(gridController);
            controller.Edit(new DataRowItem(gridController, row), EEditMode.Edit);
        }

        /// <summary>
        /// Requires a selected row, which is the item being edited; any document state is allowed.
        /// </summary>
        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
