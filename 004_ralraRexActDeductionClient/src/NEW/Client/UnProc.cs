/*
 * Reverts processing of a deduction act: the selected row goes to ActDeductionController.UnProc as
 * a DataRowItem and is then refreshed in the grid.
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
    public class UnProc : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            var controller = new ActDeductionController(gridController);
            var _this = new DataRowItem(gridController, row);
            controller.UnProc(_this);
            gridController.RefreshRow(_this.Guid);
        }


        /// <summary>
        /// Mirrors Proc: needs PROC state and a null EXTERNAL_STORE value, so acts with an external
        /// store value can be neither processed nor unprocessed here.
        /// </summary>
        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return row != null && Utils.GetString(row, "DOCUMENT_STATE") == "PROC"  && Utils.GetString(row, "EXTERNAL_STORE") == null;
        }
    }
}
