/*
 * Grid action, enabled only for rows in DEL state, that restores the grid's current cheque through
 * USP_CHEQUE_UNDELETE with its global id and the current user as modifier. A CHEQUE lock on the
 * global id is held during the call and the row refresh, and is released in finally.
 */
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using System;
using System.Data;
using ralraRex.MetaData.Client;

namespace ralraRex.Client.Core
{
    public class ChequeUndelete : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            long idCheque = gridController.RowId();
            Guid idChequeGlobal = gridController.RowGuid();
            MetaBindableLock bindbleLock = new MetaBindableLock("CHEQUE", idChequeGlobal);
            bindbleLock.Lock();
            try
            {
                CustomDataService.ExecStoredProc("USP_CHEQUE_UNDELETE",
                new SqlParameter[] {
                    CustomDataService.CreateSqlParameter("@ID_CHEQUE_GLOBAL", SqlDbType.UniqueIdentifier, idChequeGlobal),                    
                    CustomDataService.CreateSqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.USER_GUID)
                }).AsNonQuery();
                // Refreshing by id reloads only this row, so its new state is shown without
                // reloading the whole grid.
                gridController.RefreshRow(idCheque);
            }
            finally { bindbleLock.Unlock(); }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            string state = Utils.GetString(row, "DOCUMENT_STATE");
            return state == "DEL";
        }

        #endregion
    }
}
