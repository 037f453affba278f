/*
 * Deletes the selected scale through the shared pricing delete wrapper, under the
 * "PRICING_ADPRICE_SCALE" name. It is enabled only with a selected row.
 */
namespace ralraRex.Pricing.Client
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
            return (row != null);
        }
    }
}
