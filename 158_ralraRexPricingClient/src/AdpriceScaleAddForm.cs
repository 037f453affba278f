/*
 * Hands the add case to AdpriceScaleEditFormManager.Edit with EEditMode.Add. The action is always
 * enabled, even with no row selected.
 */
namespace ralraRex.Pricing.Client
{
    using ralraRex.MetaData.Core;
    using System.Data;

    public class AdpriceScaleAddForm : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            AdpriceScaleEditFormManager.Edit(gridController, EEditMode.Add);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
