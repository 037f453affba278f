/*
 * Grid action that checks the PriceReview module license, then opens a PriceListController editor
 * on the clicked row, wrapped as a DataRowItem.
 */
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Client;

namespace ralraRex.PriceList.PriceList.Client
{
    public class PriceListAdd : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            // The license check runs before the controller is built, so editing starts only after
            // it returns.
            LicenseChecker.IsModuleLicensed(LicensedModules.PriceReview);
            PriceListController ctr = new PriceListController(gridController);
            ctr.Edit(new DataRowItem(gridController, row), EEditMode.Undefined);
        }
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enablement follows the same PriceReview license check.
            return LicenseChecker.TryModuleLicensed(LicensedModules.PriceReview);
        }
        #endregion
    }
}
