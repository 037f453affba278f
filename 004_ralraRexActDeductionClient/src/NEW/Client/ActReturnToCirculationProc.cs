/*
 * Processes a saved return-to-circulation document: the row is wrapped as a DataRowItem, handed to
 * the controller's Proc, then refreshed in the grid by its Guid.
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
    public class ActReturnToCirculationProc : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            var controller = new ActReturnToCirculationController(gridController);
            var _this = new DataRowItem(gridController, row);
            controller.Proc(_this);
            // Refreshed so the grid shows the state after Proc, which the enable checks of Proc,
            // Unproc and Delete read.
            gridController.RefreshRow(_this.Guid);
        }

        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            // Only SAVE documents can be processed; ActReturnToCirculationUnproc reverses this
            // from PROC.
            return row != null && Utils.GetString(row, "DOCUMENT_STATE") == "SAVE";
        }
    }
}
