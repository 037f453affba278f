/*
 * Opens the PRICING_CONDITION plugin view as a dialog, with its first grid filtered to the current
 * adprice scale. After that grid loads, it selects the row with the same id.
 */
namespace ralraRex.Pricing.Client
{
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using System.Data;

    public class AdpriceScaleConditionsList : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            long rowid = gridController.RowId();
            PluginFormView pluginView = AppManager.GetPluginView("PRICING_CONDITION");
            pluginView.Grid(0).SetParameterValue("@param_type", "PRICING_ADPRICE_SCALE");
            // The id is captured once, and the same value serves as the filter parameter and as
            // the row to select when the grid's data loads.
            pluginView.Grid(0).SetParameterValue("@param_id", rowid);
            ((GridController) pluginView.Grid(0)).dataLoaded += controller => pluginView.Grid(0).SelectRowById(rowid);
            pluginView.ShowDialog();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return (row != null);
        }
    }
}
