/*
 * Hands the copy case to AdpriceScaleEditFormManager.Edit with EEditMode.Copy. It is enabled only
 * while a row is selected.
 */
namespace ralraRex.Pricing.Client
{
    using ralraRex.MetaData.Core;
    using System.Data;

    public class AdpriceScaleCopyForm : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            AdpriceScaleEditFormManager.Edit(gridController, EEditMode.Copy);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return (row != null);
        }
    }
}
