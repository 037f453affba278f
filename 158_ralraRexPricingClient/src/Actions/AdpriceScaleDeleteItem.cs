/*
 * Deletes the selected scale by passing the grid and the "PRICING_ADPRICE_SCALE" name to the
 * shared pricing delete wrapper.
 */
namespace ralraRex.Pricing.Client.Actions
{
    using ralraRex.MetaData.Core;
    using System.Data;

    public class AdpriceScaleDeleteItem : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            PricingDeleteItemActionWrapper.Delete(gridController, "PRICING_ADPRICE_SCALE");
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // The action is enabled only while a row is selected.
            return (row != null);
        }
    }
}
