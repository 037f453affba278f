/*
 * Grid action that opens the pricing condition form in Add mode.
 */
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using ralraRex.MetaData.Core;

namespace ralraRex.Pricing.Client {
    public class PricingConditionAddForm : IPluginGridAction {
        public void Execute(IGridController gridController, DataRow row) {
            PricingConditionEditFormManager.Edit(gridController, EEditMode.Add);
        }

        public bool IsEnabled(IGridController gridController, DataRow row) {
            // Always enabled: adding needs no selected row, so a null row is allowed.
            return true;
        }
    }
}
