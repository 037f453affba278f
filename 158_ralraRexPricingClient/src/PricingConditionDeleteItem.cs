/*
 * Grid action that deletes pricing conditions through the shared delete wrapper, enabled only
 * while a row is selected.
 */
using System.Windows.Forms;
using System.Data;

using ralraRex.MetaData.Core;

namespace ralraRex.Pricing.Client
{
    public class PricingConditionDeleteItem : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            // The row argument is not passed on.
            PricingDeleteItemActionWrapper.Delete(gridController, "PRICING_CONDITION");
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
