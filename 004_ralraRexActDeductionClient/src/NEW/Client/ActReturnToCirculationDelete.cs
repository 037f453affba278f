/*
 * Deletes the selected return-to-circulation document through its controller, then refreshes that
 * row in the grid.
 */
using System;
using System.Text;
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.ActDeduction.Client.NEW.Client;


namespace ralraRex.ActDeduction.Client.NEW.Client
{
    /// <summary>
    /// Implements IPluginGridAction directly instead of deriving from InventorySessionLock like the
    /// Proc and Edit actions.
    /// </summary>
    public class ActReturnToCirculationDelete : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new ActReturnToCirculationController(gridController);
            var _this = new DataRowItem(gridController, row);
            controller.Delete(_this);
            gridController.RefreshRow(_this.Guid);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Deletion is offered only for SAVE documents.
            return row != null && Utils.GetString(row, "DOCUMENT_STATE") == "SAVE";
        }
    }
}
