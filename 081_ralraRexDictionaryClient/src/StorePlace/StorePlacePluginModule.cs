/*
 * Plugin entry point that opens the store-place find form. It uses mnemocode "STORE_PLACE" when
 * the inventory management module is licensed and "STORE_PLACE_NEW" when it is not.
 */
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ralraRex.Dictionary.Client.StorePlace
{
    class StorePlacePluginModule : ralraRex.MetaData.Core.IPluginModule
    {
        #region IPluginModule Members

        public void Execute()
        {
            if (LicenseChecker.TryModuleLicensed(LicensedModules.InventoryManagement))
                AppManager.Execute("STORE_PLACE", EFormKind.Find);
            else
                AppManager.Execute("STORE_PLACE_NEW", EFormKind.Find);
                
        }
        #endregion
    }
}
