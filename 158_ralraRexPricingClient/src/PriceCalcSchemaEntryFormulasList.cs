/*
 * Opens the schema plugin view as a dialog, filtered to the selected row's id; a zero id opens
 * nothing.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.Pricing.Client
{
    public class PriceCalcSchemaEntryFormulasList : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            long rowId = gridController.RowId(row);
            if (rowId == 0)
                return;

            // The id is written as text into the first parameter of the first filter of the first
            // grid, so the view must define that filter before it is shown.
            PluginFormView pluginView = AppManager.GetPluginView("PRICING_PRICE_CALC_SCHEMA");

            (pluginView.MetaPlugin.MetaGrids[0] as MetaGrid).MetaFilterList[0].ParamList[0].Value = rowId.ToString();

            pluginView.ShowDialog();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }

        #endregion
    }
}
