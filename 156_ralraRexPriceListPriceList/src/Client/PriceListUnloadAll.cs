/*
 * Grid action that unloads every exportable price list. It first locks each list and records its
 * id in a dictionary that starts at false. It then passes that dictionary to UnloadAll, and calls
 * Unload for each id whose value UnloadAll left true. Finally it unlocks each recorded id and
 * refreshes the grid.
 */
namespace ralraRex.PriceList.PriceList.Client
{
    using ralraRex.MetaData;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using ralraRex.PriceList.PriceList.Server;
    using System;
    using System.Collections.Generic;
    using System.Data;

    public class PriceListUnloadAll : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            LicenseChecker.IsModuleLicensed(LicensedModules.PriceList);
            PriceListController controller = new PriceListController(gridController);
            PRICE_LIST_BL pl = new PRICE_LIST_BL();
            var allPL = pl.PriceListsForExport();

            Dictionary<Guid, bool> allLocked = new Dictionary<Guid, bool>();
            foreach (var item in allPL)
            {
                // Only the Guid matters here; the numeric id and text fields are placeholders that
                // Lock and Unlock pass through.
                DataRowItem drItem = new DataRowItem(0, item.ID_PRICE_LIST, string.Empty, string.Empty);
                controller.Lock(drItem);
                // A duplicate id gets only one dictionary entry, so later loops handle each
                // distinct list once.
                if (!allLocked.ContainsKey(drItem.Guid))
                {
                    allLocked.Add(drItem.Guid, false);
                }
            }

            // The dictionary is passed by reference, so values changed inside UnloadAll decide the
            // per-list unloads below.
            pl.UnloadAll(allLocked);

            foreach (KeyValuePair<Guid, bool> kv in allLocked)
            {
                if (kv.Value)
                {
                    pl.Unload(kv.Key);
                }
                DataRowItem drItem = new DataRowItem(0, kv.Key, string.Empty, string.Empty);
                // Each recorded id is unlocked, whether or not it was unloaded.
                controller.Unlock(drItem);
            }

            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return LicenseChecker.TryModuleLicensed(LicensedModules.PriceList);
        }
    }
}
