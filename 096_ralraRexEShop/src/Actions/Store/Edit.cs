/*
 * Reassigns a store to an e-shop region picked from a dictionary selection form supplied by the
 * base selection control. The form opens in select-on-Enter mode. If the pre-show check fails or
 * nothing is selected, Execute returns without updating anything or refreshing the grid.
 */
using System.Data;
using System.Text;
using ralraRex.CommonEx.Controls;
using ralraRex.EShop.Data.Managers;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.EShop.Actions.Store
{
    public class Edit : MetaPluginDictionarySelectControl, IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            var storeGuid = Utils.GetGuid(row, "ID_STORE_GLOBAL");
            // The using block disposes the selection form on every path, including the early
            // returns.
            using (var pluginForm = GetPluginForm())
            {
                if (!OnBeforePluginShow())
                {
                    return; // проверки, настраиваемые из кода плагина при выборе из соответсвующего справочника
                }

                // установка текущего фокуса справочнике
                FocusRowByValue(pluginForm);

                // установка режима закрытия
                pluginForm.Show(ESelectMode.SelectOnEnter);
                if (!pluginForm.SelectResult)
                {
                    return;
                }
                var selectGridController = pluginForm.Grid();
                var selectedRow = selectGridController.SelectedRow();
                var dataManager = new EShopDataManager();
                // The region guid comes from the row picked in the dictionary grid; the store guid
                // comes from the row the action was run on.
                dataManager.UpdateStoreRegion(storeGuid, Utils.GetGuid(selectedRow, "ID_ESHOP_REGIONS_GLOBAL"));
            }
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            return (Utils.GetString(row, "NAME") == null);
        }

        /// <summary>
        /// Overridden to name the REGIONS dictionary as the source of the selection.
        /// </summary>
        public override string PluginMnemocode
        {
            get
            {
                return "REGIONS";
            }
        }
    }
}
