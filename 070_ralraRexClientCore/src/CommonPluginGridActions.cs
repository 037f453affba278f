/*
 * Two grid actions, each opening a StoreMovementForm for the document behind the chosen grid row.
 * The row's GUID comes from the grid controller, and each action passes its own document kind
 * code. Each action counts as enabled whenever a row is given.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Client.Core;
using ralraRex.MetaData.Core;



namespace ralraRex.Client.Core
{
    public class ChequeShowStoreAction : IPluginGridAction
    {
        /// <summary>
        /// Does not check IsEnabled itself and passes the row straight to RowGuid, so it expects a
        /// non-null row.
        /// </summary>
        public void Execute(IGridController gridController, DataRow row)
        {
            StoreMovementForm docEditor = new StoreMovementForm();
            docEditor.ShowDocument(7, gridController.RowGuid(row)); // 7 = CHEQUE
        }

        /// <summary>
        /// Enabled for any selected row. Nothing else about the row is checked.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }


}



namespace ralraRex.Client.Core
{
    public class CashShowStoreAction : IPluginGridAction
    {
        /// <summary>
        /// Same flow as the cheque action, differing only in the document kind code passed to
        /// ShowDocument.
        /// </summary>
        public void Execute(IGridController gridController, DataRow row)
        {
            StoreMovementForm docEditor = new StoreMovementForm();
            docEditor.ShowDocument(19, gridController.RowGuid(row)); // 19 = CASH
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
