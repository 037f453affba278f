/*
 * Grid action that deletes the grid's current cheque through USP_CHEQUE_DELETE, passing its global
 * id and the current user as modifier while a CHEQUE lock on that id is held. Afterwards only that
 * row is refreshed, and the lock is released in finally even if the procedure fails.
 */
using System;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Data;
using System.Data.SqlClient;

namespace ralraRex.Client.Core
{
    public class ChequeDelete : IPluginGridAction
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
                CustomDataService.ExecStoredProc("USP_CHEQUE_DELETE",
                new SqlParameter[] {
                    CustomDataService.CreateSqlParameter("@ID_CHEQUE_GLOBAL", SqlDbType.UniqueIdentifier, idChequeGlobal),
                    CustomDataService.CreateSqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.USER_GUID)
                }).AsNonQuery();

                gridController.RefreshRow(idCheque);
            }
            finally { bindbleLock.Unlock(); }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            string state = Utils.GetString(row, "DOCUMENT_STATE");
            // Enabled only for SAVE rows; Execute itself acts on the grid's current row, not on
            // the row passed here.
            return state == "SAVE";
        }

        #endregion
    }
}
