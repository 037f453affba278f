/*
 * Grid action that opens the same price-list form in update mode. The grid is then refreshed after
 * the dialog closes, even if nothing was changed.
 */
namespace ralraRex.PriceList.PriceList.Client
{
    using ralraRex.MetaData;
    using ralraRex.MetaData.Core;
    using System.Data;

    public class PriceListUpdate : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            LicenseChecker.IsModuleLicensed(LicensedModules.PriceList);
            PriceListController controller = new PriceListController(gridController);
            UpdatePriceList frm = new UpdatePriceList(controller, EAction.UpdatePL);
            frm.ShowDialog();
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return LicenseChecker.TryModuleLicensed(LicensedModules.PriceList);
        }
    }
}
