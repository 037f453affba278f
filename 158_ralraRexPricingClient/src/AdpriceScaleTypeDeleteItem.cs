/*
 * Grid action that deletes through PricingDeleteItemActionWrapper.Delete, passing the grid
 * controller and the fixed name PRICING_ADPRICE_SCALE_TYPE, and is enabled only when a row is
 * selected.
 */
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Pricing.Client
{
    public class AdpriceScaleTypeDeleteItem : IPluginGridAction
    {
        #region IPluginGridAction 成员

        public void Execute(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            // The row argument is not passed on.
            PricingDeleteItemActionWrapper.Delete(gridController, "PRICING_ADPRICE_SCALE_TYPE");
        }

        public bool IsEnabled(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            if (row == null)
                return false;
            return true;
        }
        #endregion
    }
}
