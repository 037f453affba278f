/*
 * Grid action that restores a deleted price list. It is enabled only for a selected row whose
 * DATE_DELETED is set and while the module is licensed. After the restore, the grid is reloaded
 * and the same row is selected again by its Guid.
 */
namespace ralraRex.PriceList.PriceList.Client
{
    using ralraRex.MetaData;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using ralraRex.PriceList.PriceList.Server;
    using System;
    using System.Data;

    public class PriceListRestore : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            LicenseChecker.IsModuleLicensed(LicensedModules.PriceList);
            PRICE_LIST_BL bl = new PRICE_LIST_BL();
            Guid id = gridController.RowGuid(row);
            bl.Restore(id);
            gridController.RefreshData();
            ((GridController)gridController).SelectRowByGuid(id);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // A DATE_DELETED of DateTime.MinValue counts as not deleted, so the action is disabled
            // for it.
            return (((row != null) && (Utils.GetDate(row, "DATE_DELETED") != DateTime.MinValue)) && LicenseChecker.TryModuleLicensed(LicensedModules.PriceList));
        }
    }
}
