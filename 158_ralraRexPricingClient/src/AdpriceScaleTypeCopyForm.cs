/*
 * Grid action that opens the AdpriceScaleType form in copy mode for the current grid row.
 */
namespace ralraRex.Pricing.Client
{
    using ralraRex.MetaData.Core;
    using System.Data;

    public class AdpriceScaleTypeCopyForm : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            AdpriceScaleTypeEditFormManager.Edit(gridController, EEditMode.Copy);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Copy needs a selected source row, so a null row disables the action.
            if (row == null)
            {
                return false;
            }
            return true;
        }
    }
}
