/*
 * Grid action that opens the selected market act for editing. The row is wrapped as a DataRowItem
 * and handed to the controller in Edit mode.
 */
using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;


namespace ralraRex.Dictionary.Client.BarcodeMarketAct
{
    public class Edit : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            BarcodeMarketActController controller = new BarcodeMarketActController(gridController);
            // In Edit mode, a row whose id is 0 makes Load return null.
            controller.Edit(new DataRowItem(gridController, row), EEditMode.Edit);
        }

        public bool IsEnabled(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            // Editing needs an existing row, so the action is disabled without one.
            return (row != null);
        }

        #endregion
    }
}
