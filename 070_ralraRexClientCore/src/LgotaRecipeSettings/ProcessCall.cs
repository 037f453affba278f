/*
 * Grid action that runs the stored procedure lgota_recipe_process_call for a row's code, then
 * refreshes that row in the grid.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using System.Data;
using System.Data.SqlClient;

namespace ralraRex.Client.Core.LgotaRecipeSettings
{
    public class ProcessCall : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            DataRowItem drItem = new DataRowItem(gridController, row);
            string seria_number = drItem.Code;

            // The code goes in as a VarChar parameter and no result is read; the same code then
            // picks the row to refresh.
            CustomDataService.ExecStoredProc("lgota_recipe_process_call", 
                new SqlParameter[] 
                { 
                    CustomDataService.CreateSqlParameter("@seria_number", SqlDbType.VarChar, seria_number)
                }).AsNonQuery();

            ((GridController)gridController).RefreshRow(seria_number);
        }

        /// <summary>
        /// Enabled for any non-null row.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
