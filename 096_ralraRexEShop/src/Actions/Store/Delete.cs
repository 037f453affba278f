/*
 * After a Yes/No confirmation, calls DeleteStore with the row's ID_STORE_GLOBAL and
 * ID_ESHOP_REGIONS_GLOBAL, then reloads the grid.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.EShop.Data.Managers;
using ralraRex.MetaData.Core;

namespace ralraRex.EShop.Actions.Store
{
    public class Delete : IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            var result = MessageBox.Show("Вы уверены?", "Удаление склада интернет-магазина", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                var dataManager = new EShopDataManager();
                dataManager.DeleteStore(Utils.GetGuid(row, "ID_STORE_GLOBAL"), Utils.GetGuid(row, "ID_ESHOP_REGIONS_GLOBAL"));
                gridController.RefreshData();
            }
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            // Enabled only for rows whose NAME value Utils.GetString returns as null.
            return (Utils.GetString(row, "NAME") == null);
        }
    }
}
