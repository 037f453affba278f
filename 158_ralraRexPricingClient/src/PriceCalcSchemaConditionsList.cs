using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.Pricing.Client
{
    /// <summary>
    /// Opens the conditions list filtered to the selected scheme, as a modal dialog.
    /// </summary>
    public class PriceCalcSchemaConditionsList : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            // An id of 0 means no row is selected, so nothing is opened.
            long rowid = gridController.RowId();
            if (rowid == 0)
                return;

            PluginFormView pricingForm = AppManager.GetPluginView("PRICING_CONDITION");
            // Both parameters must be set before the dialog loads, or the list would show the
            // wrong owner's conditions.
            pricingForm.Grid().SetParameterValue("@param_type", "PRICING_PRICE_CALC_SCHEMA");
            pricingForm.Grid().SetParameterValue("@param_id", rowid);

            // Сортируем выбранный узел, так как при первом открытии формы
            // таблица сортируется по ID вида условия. Происходит потеря позиции,
            // нужно позиционировать на ту же позицию, что и была при открытии плагина.
            ((GridController)pricingForm.Grid()).dataLoaded += controller => pricingForm.Grid().SelectRowById(rowid);

            // The dataLoaded handler must be attached before ShowDialog, because the first load
            // happens while the form opens.
            pricingForm.ShowDialog();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }

        #endregion
    }
}
