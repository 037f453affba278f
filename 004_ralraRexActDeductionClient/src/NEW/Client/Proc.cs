/*
 * Processes a saved deduction act: the selected row is passed to ActDeductionController.Proc as a
 * DataRowItem and then refreshed in the grid by its Guid.
 */
using System;
using System.Text;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.ActDeduction.Client.NEW.Client;
using ralraRex.Gardelia;

namespace ralraRex.ActDeduction.Client.NEW.Client
{
    public class Proc : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            var controller = new ActDeductionController(gridController);
            var _this = new DataRowItem(gridController, row);
            controller.Proc(_this);
            gridController.RefreshRow(_this.Guid);
        }

        /// <summary>
        /// Requires SAVE state and a null EXTERNAL_STORE value; a row carrying any EXTERNAL_STORE
        /// string cannot be processed from this action.
        /// </summary>
        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return row != null && Utils.GetString(row, "DOCUMENT_STATE") == "SAVE" && Utils.GetString(row, "EXTERNAL_STORE") == null;
        }
    }
}
