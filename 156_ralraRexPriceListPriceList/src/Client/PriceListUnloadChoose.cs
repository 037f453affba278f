/*
 * Grid action that opens the price-list form in export mode so the user can choose what to unload.
 * The grid is refreshed after the dialog closes, whatever the result.
 */
namespace ralraRex.PriceList.PriceList.Client
{
    using ralraRex.MetaData;
    using ralraRex.MetaData.Core;
    using System.Data;

    public class PriceListUnloadChoose : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            LicenseChecker.IsModuleLicensed(LicensedModules.PriceList);
            PriceListController controller = new PriceListController(gridController);
            UpdatePriceList frm = new UpdatePriceList(controller, EAction.ExportPL);
            frm.ShowDialog();
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return LicenseChecker.TryModuleLicensed(LicensedModules.PriceList);
        }
    }
}
