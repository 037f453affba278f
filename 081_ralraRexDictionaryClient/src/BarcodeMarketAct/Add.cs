/*
 * Grid action that opens the market act editor on a new act. It builds a controller for the grid
 * and starts editing with no row in Add mode.
 */
using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.BarcodeMarketAct
{
    public class Add : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            BarcodeMarketActController controller = new BarcodeMarketActController(gridController);
            // A null row makes the controller's Load use id 0, and because the mode is not Edit it
            // still loads an act.
            controller.Edit(null, EEditMode.Add);
        }

        public bool IsEnabled(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            // Adding needs no selected row.
            return true;
        }

        #endregion
    }
}
