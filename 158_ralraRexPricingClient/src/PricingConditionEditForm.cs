/*
 * Grid action that opens the pricing condition form in Edit mode for the grid's current row.
 */
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

using ralraRex.MetaData.Core;

namespace ralraRex.Pricing.Client {
    public class PricingConditionEditForm : IPluginGridAction {
        public void Execute(IGridController gridController, DataRow row) {
            PricingConditionEditFormManager.Edit(gridController, EEditMode.Edit);
        }

        public bool IsEnabled(IGridController gridController, DataRow row) {
            // Editing needs a row, so a null row disables the action.
            return row != null;
        }
    }
}
