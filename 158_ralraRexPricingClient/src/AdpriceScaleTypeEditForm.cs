/*
 * Grid action that opens the AdpriceScaleType form in update mode, enabled only when a row is
 * selected.
 */
namespace ralraRex.Pricing.Client
{
    using ralraRex.MetaData.Core;
    using System.Data;

    public class AdpriceScaleTypeEditForm : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            // Add, copy and update all share this call and differ only in the EEditMode value.
            AdpriceScaleTypeEditFormManager.Edit(gridController, EEditMode.Update);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            if (row == null)
            {
                return false;
            }
            return true;
        }
    }
}
