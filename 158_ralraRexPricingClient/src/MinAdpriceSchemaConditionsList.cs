/*
 * Grid action that opens the PRICING_CONDITION view as a dialog, filtered to the selected min
 * adprice schema, and reselects that id once the view's first grid has loaded its data; it is
 * enabled only when a row is selected.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Pricing.Client
{
	public class MinAdpriceSchemaConditionsList : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			long rowid = gridController.RowId();
			PluginFormView pluginFormView = AppManager.GetPluginView("PRICING_CONDITION");
			pluginFormView.Grid(0).SetParameterValue("@param_type", "PRICING_MIN_ADPRICE_SCHEMA");
			pluginFormView.Grid(0).SetParameterValue("@param_id", rowid);
			((GridController)pluginFormView.Grid(0)).dataLoaded += delegate
				{
					pluginFormView.Grid(0).SelectRowById(rowid);
				};
			pluginFormView.ShowDialog();
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return row != null;
		}
	}
}
