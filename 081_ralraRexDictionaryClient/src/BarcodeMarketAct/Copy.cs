/*
 * Grid action that opens the editor on a copy of the selected act. The row is wrapped as a
 * DataRowItem and edited in Copy mode, so Load passes the copy flag to the stored procedure.
 */
using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.BarcodeMarketAct
{
    public class Copy : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            BarcodeMarketActController controller = new BarcodeMarketActController(gridController);
            controller.Edit(new ralraRex.MetaData.Client.DataRowItem(gridController, row), EEditMode.Copy);
        }

        public bool IsEnabled(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            // Copying needs a source row, so the action is disabled when none is selected.
            return (row != null);
        }

        #endregion
    }
}
