/*
 * Grid action that deletes the recipe whose global id is the grid's current row guid, calling
 * USP_RECIPE_DELETE and then reloading the whole grid.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Security;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using System.Data;
using System;

namespace ralraRex.Client.Core
{
    public class RecipeDelete : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            Guid idChequeGlobal = gridController.RowGuid();
            CustomDataService.ExecStoredProc("USP_RECIPE_DELETE",
            new SqlParameter[] {
                    CustomDataService.CreateSqlParameter("@ID_RECIPE_GLOBAL", SqlDbType.UniqueIdentifier, idChequeGlobal)
                }).AsNonQuery();
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Requires a row whose DATE_DELETED maps to null. A user holding the permission action
            // may then delete only when EXISTS_RETURN is true, while a user without it is allowed
            // regardless of EXISTS_RETURN. For example, permission held and EXISTS_RETURN false
            // gives false.
            return row != null && Utils.SqlDateEx(Utils.GetDate(row, "DATE_DELETED")) == null && 
              ((((SqlSecurityContext)SecurityContextEx.Context).TryPermissionActionExact("92e70b5b-dbc1-4a04-ae64-f5613cd96b76") && Utils.GetBool(row, "EXISTS_RETURN")) ||
              !((SqlSecurityContext)SecurityContextEx.Context).TryPermissionActionExact("92e70b5b-dbc1-4a04-ae64-f5613cd96b76"));
        }
        #endregion
    }
}
