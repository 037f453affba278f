/*
 * Grid action, enabled for rows in PROC state, that reverts a processed cheque. Execute first
 * validates the cheque's global id and stops if validation fails. Otherwise, under a CHEQUE lock,
 * it calls USP_CHEQUE_UNPROC, then updates the cheque's cash session with a procedure chosen by a
 * license check, and refreshes the row. The lock is released in finally, so a failing procedure
 * does not leave it held.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using System.Data;
using ralraRex.MetaData.Client;

namespace ralraRex.Client.Core
{
    public class ChequeUnproc : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            long idCheque = gridController.RowId();
            System.Guid idChequeGlobal = gridController.RowGuid();

            // Validation runs before the lock is taken, so a cheque that fails it is never locked.
            if (!Validate(idChequeGlobal))
            {
                return;
            }

            MetaBindableLock bindbleLock = new MetaBindableLock("CHEQUE", idChequeGlobal);
            bindbleLock.Lock();
            try
                {

                CustomDataService.ExecStoredProc("USP_CHEQUE_UNPROC",
                new SqlParameter[] {
                    CustomDataService.CreateSqlParameter("@ID_CHEQUE_GLOBAL", SqlDbType.UniqueIdentifier, idChequeGlobal),
                    CustomDataService.CreateSqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.USER_GUID)
                }).AsNonQuery();

                // When the CUSTOMER module is licensed the alternative cash-session procedure is
                // used, otherwise USP_CASH_SESSION_UPDATE; both receive the same single parameter.
                string updateCashSessionProcName = MetaData.LicenseChecker.TryModuleLicensed(
                    ralraRex.MetaData.LicensedModules.CUSTOMER)
                    ? "USP_CASH_SESSION_UPDATE_GARDELIA" : "USP_CASH_SESSION_UPDATE"; 

                // The cash session id is read from the passed row through its indexer, while the
                // cheque ids come from the grid's current row.
                var cashSessionId = Utils.GetGuid(row["ID_CASH_SESSION_GLOBAL"]);
                CustomDataService.ExecStoredProc(updateCashSessionProcName,
                                                 new SqlParameter[] {
                                                     CustomDataService.CreateSqlParameter("@idCashSessionGlobal",
                                                                                          SqlDbType.UniqueIdentifier,
                                                                                          cashSessionId)
                                                 }).AsNonQuery();
                gridController.RefreshRow(idCheque);
            }
            finally { bindbleLock.Unlock(); }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            string state = Utils.GetString(row, "DOCUMENT_STATE");
            return state == "PROC";
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds one argument set holding a LgotaRecipeHasKizValidationError for the cheque and a
        /// second set built from the first. It returns the result of
        /// ContinueWithWarningsAndBreakOnErrors over both, and Execute proceeds only on true.
        /// </summary>
        private bool Validate(System.Guid idChequeGlobal)
        {
            var lgota = new ValidationArgs(idChequeGlobal);
            lgota.AddError(new Cheque.Client.Validation.LgotaRecipeHasKizValidationError(idChequeGlobal));
            var warns = new ValidationArgs(lgota);
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(new ValidationArgs[] { lgota, warns });
        }
        #endregion
    }
}
