/*
 * Grid action for importing market acts. IsEnabled returns true whatever the row, so the action is
 * offered even when nothing is selected.
 */
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.Dictionary.Client.BarcodeMarketAct
{
    class Import : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            
        }

        public bool IsEnabled(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            return true;
        }

        #endregion
    }
}
