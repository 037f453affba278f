/*
 * Restores a deleted return-to-circulation document through its controller and then refreshes that
 * row in the grid by the item's Guid.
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
    /// <summary>
    /// Implements IPluginGridAction directly, like the Delete action it reverses.
    /// </summary>
    public class ActReturnToCirculationRestore : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new ActReturnToCirculationController(gridController);
            var _this = new DataRowItem(gridController, row);
            controller.Restore(_this);
            gridController.RefreshRow(_this.Guid);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Offered only for documents in DEL state.
            return row != null && Utils.GetString(row, "DOCUMENT_STATE") == "DEL";
        }

    }
}
