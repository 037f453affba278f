/*
 * Deletes the selected deduction act through ActDeductionController and refreshes its row in the
 * grid afterwards.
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
    public class Delete : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new ActDeductionController(gridController);
            var _this = new DataRowItem(gridController, row);
            controller.Delete(_this);
            gridController.RefreshRow(_this.Guid);
        }

        /// <summary>
        /// Deletion needs a SAVE document whose EXTERNAL_STORE_LOCK flag is false; acts with the
        /// flag set cannot be deleted here.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null && Utils.GetString(row, "DOCUMENT_STATE") == "SAVE" && !Utils.GetBool(row, "EXTERNAL_STORE_LOCK");
        }
    }
}
