/*
 * Switches the stock view between the STOCK and STOCK2 plugins while keeping the remains date: the
 * current form is closed, the other plugin is opened with the same date, and for STOCK2 its first
 * grid is set to multi-select before the form is registered and shown.
 */
namespace ralraRex.Dictionary.Client.Store
{
    using ralraRex.CommonEx.StockFilter.New;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using System;
    using System.Data;
    using System.Windows.Forms;

    public class ShowLots : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            string mnemocode = gridController.PluginForm.MetaPlugin.Mnemocode == "STOCK" ? "STOCK2" : "STOCK";
            // The date is read before Close, while the current form and its filter control still
            // exist.
            DateTime remainsOnDate = ((UCStockFilter) ((PluginFormView) gridController.PluginForm).FindControl(typeof(UCStockFilter))).RemainsOnDate;
            ((PluginFormView) gridController.PluginForm).Close();
            PluginFormView pluginView = AppManager.GetPluginView(mnemocode);
            ((UCStockFilter) pluginView.FindControl(typeof(UCStockFilter))).RemainsOnDate = remainsOnDate;
            if (mnemocode == "STOCK2")
            {
                ((GridController) pluginView.Grid(0)).GridView.OptionsSelection.MultiSelect = true;
            }
            AppManager.RegisterForm(pluginView, "");
            pluginView.Show();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Only offered when the form is in Grid mode, not when it is opened for selection.
            return (((PluginFormView) gridController.PluginForm).SelectMode == ESelectMode.Grid);
        }
    }
}
