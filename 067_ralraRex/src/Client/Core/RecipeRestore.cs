/*
 * Grid action that restores a recipe. It is enabled only when the row's DATE_DELETED maps to a
 * non-null date, and it calls USP_RECIPE_RESTORE with the grid's current row guid, then reloads
 * the whole grid.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using System.Data;
using System;

namespace ralraRex.Client.Core
{
    public class RecipeRestore : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            Guid idChequeGlobal = gridController.RowGuid();
            CustomDataService.ExecStoredProc("USP_RECIPE_RESTORE",
            new SqlParameter[] {
                    CustomDataService.CreateSqlParameter("@ID_RECIPE_GLOBAL", SqlDbType.UniqueIdentifier, idChequeGlobal)
                }).AsNonQuery();
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null && Utils.SqlDateEx(Utils.GetDate(row, "DATE_DELETED")) != null;
        }
        #endregion
    }
}
