/*
 * Grid action that deletes the selected row through the shared pricing delete wrapper under the
 * PRICING_EXTREME_ADPRICE_SCHEMA key; it is enabled only with a row.
 */
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Pricing.Client
{
	public class ExtremeAdpriceSchemaDeleteItem : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			PricingDeleteItemActionWrapper.Delete(gridController, "PRICING_EXTREME_ADPRICE_SCHEMA");
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return row != null;
		}
	}
}
