/*
 * Restores a deleted deduction act through ActDeductionController and refreshes its row in the
 * grid by the item's Guid.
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
    /// Implements IPluginGridAction directly, like Delete, which it reverses.
    /// </summary>
    public class Restore : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new ActDeductionController(gridController);
            var _this = new DataRowItem(gridController, row);
            controller.Restore(_this);
            gridController.RefreshRow(_this.Guid);
        }

        /// <summary>
        /// Offered only for DEL documents; no EXTERNAL_STORE_LOCK check is made here, unlike
        /// Delete.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null && Utils.GetString(row, "DOCUMENT_STATE") == "DEL";
        }

    }
}
