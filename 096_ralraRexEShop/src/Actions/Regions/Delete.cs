/*
 * Grid action that asks for confirmation and deletes the selected region by its
 * ID_ESHOP_REGIONS_GLOBAL through RegionDataManager. A foreign-key SqlException becomes a warning
 * dialog, and the grid is refreshed afterwards. The action is enabled only when a row is selected.
 */
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using ralraRex.EShop.Data.Managers;
using ralraRex.MetaData.Core;

namespace ralraRex.EShop.Actions.Regions
{
    public class Delete : IPluginGridAction
    {
        /// <summary>
        /// Вызов метода удаления
        /// </summary>
        /// <param name="gridController">Контроллер</param>
        /// <param name="row">Строка в таблице</param>
        public void Execute(IGridController gridController, DataRow row)
        {
            DialogResult hr = MessageBox.Show("Вы уверены?" + "\nПосле удаления региона, будут удалены также привязанные к нему пункты выдачи.", string.Format(@"Удаление региона {0}", Utils.GetString(row, "REGION_NAME")),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (hr == DialogResult.Yes)
            {
                string regionError = null;

                try
                {
                    new RegionDataManager().Delete(Utils.GetGuid(row, "ID_ESHOP_REGIONS_GLOBAL"));
                }
                catch (SqlException err)
                {
                    // The constraint is recognised by its name inside the exception message text;
                    // any other SqlException, and any non-SQL exception, propagates to the caller
                    // and skips the refresh.
                    if (err.Message.Contains("FK_ESHOP_STORE$ESHOP_REGIONS") || err.Message.Contains("FK_ESHOP_ORDER$ESHOP_REGIONS"))
                    {
                        regionError = string.Format("Нельзя удалить регион {0}, т.к. он выбран в настройках Интернет-магазина.", Utils.GetString(row, "REGION_NAME"));
                    }
                    else
                    {
                        throw;
                    }
                }

                if (regionError != null)
                {
                    MessageBox.Show(regionError, string.Format(@"Удаление региона {0}", Utils.GetString(row, "REGION_NAME")),
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // Runs after both a successful delete and a blocked one, so the grid is reloaded
                // in either case; answering No skips it.
                gridController.RefreshData();
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
