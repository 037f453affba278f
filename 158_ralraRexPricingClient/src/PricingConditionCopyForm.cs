/*
 * Grid action that opens the pricing condition form in Copy mode.
 */
using System.Windows.Forms;
using System.Data;

using System.Data.SqlClient;
using ralraRex.MetaData.Core;

namespace ralraRex.Pricing.Client
{
    public class PricingConditionCopyForm : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            PricingConditionEditFormManager.Edit(gridController, EEditMode.Copy);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Copying needs a selected source row, so a null row disables the action.
            return row != null;
        }
    }
}
