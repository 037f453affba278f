/*
 * Grid action that opens the AdpriceScaleType form in add mode through
 * AdpriceScaleTypeEditFormManager.Edit.
 */
namespace ralraRex.Pricing.Client
{
    using ralraRex.MetaData.Core;
    using System.Data;

    public class AdpriceScaleTypeAddForm : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            AdpriceScaleTypeEditFormManager.Edit(gridController, EEditMode.Add);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Adding needs no source row, so this stays enabled even when row is null.
            return true;
        }
    }
}
