/*
 * Grid action that opens the options of the first RestsFilter component found on the grid's plugin
 * form; it is enabled for every row.
 */
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.GlobalRests {
    public class ShowOptionsAction : IPluginGridAction {
        #region IPluginGridAction Members

        public void Execute (IGridController gridController, System.Data.DataRow row) {
            foreach (IPluginComponent comp in gridController.PluginForm.ComponentList) {
                if (comp is RestsFilter) {
                    (comp as RestsFilter).ShowOptions();
                    // Stops after the first match, so only one filter's options open.
                    break;
                }
            }
        }

        public bool IsEnabled (IGridController gridController, System.Data.DataRow row) {
            return true;
        }

        #endregion
    }
}
