/*
 * Reverts processing of a return-to-circulation document: the selected row goes to the
 * controller's Unproc as a DataRowItem and is then refreshed in the grid.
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
    public class ActReturnToCirculationUnproc : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            var controller = new ActReturnToCirculationController(gridController);
            var _this = new DataRowItem(gridController, row);
            controller.Unproc(_this);
            gridController.RefreshRow(_this.Guid);
        }


        /// <summary>
        /// Only PROC documents can be unprocessed, the mirror of the SAVE check in
        /// ActReturnToCirculationProc.
        /// </summary>
        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return row != null && Utils.GetString(row, "DOCUMENT_STATE") == "PROC";
        }
    }
}
