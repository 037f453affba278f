/*
 * A grid action that passes the selected row to the shared delete wrapper with the schema element
 * type, and is enabled only when a row is given.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
using System.Windows.Forms;

namespace ralraRex.Pricing.Client
{
    public class PriceCalcSchemaDeleteItem : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            PricingDeleteItemActionWrapper.Delete(gridController, "PRICING_PRICE_CALC_SCHEMA");
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }

        #endregion
    }
}
