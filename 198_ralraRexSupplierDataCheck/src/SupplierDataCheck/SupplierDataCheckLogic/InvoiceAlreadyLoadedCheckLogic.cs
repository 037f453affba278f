/*
 * Reports an incoming invoice that the database already holds. It runs only for environments that
 * carry document details and a positive supplier id. It turns the document number, date and global
 * id into SQL arguments, sending NULL when a value is empty or out of range, and calls
 * USP_INVOICE_IS_ALREADY_LOADED. Any non-null scalar result sets the detail message. The summary
 * message is set only when the stored INVOICE_ALREADY_LOADED configuration has the action Warn or
 * Lock.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using ralraRex.CommonEx;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Server;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
    /// <summary>
    /// Накладная уже была загружена
    /// </summary>
    public class InvoiceAlreadyLoadedCheckLogic : ISupplierDataCheckLogic
    {
        /// <summary>
        /// This check takes no parameters, so the argument is ignored.
        /// </summary>
        public void InitParameters(ISupplierDataCheckParameter parameter)
        {
        }

        public void Check(ISupplierDataCheckEnvironment environment,
                          ISupplierDataCheckItem item,
                          SupplierDataCheckValidationState state,
                          IEntityCache cache,
                          out string message,
                          out string summaryMessage)
        {
            // Both outputs stay null unless a match is found; every early return below relies on
            // this to mean "no finding".
            message = null;
            summaryMessage = null;

            // Environments without document details have no number, date or supplier to compare,
            // so the check does nothing for them.
            var documentDetailsEnv = environment as ISupplierDataCheckEnvironmentDocumentDetails;
            if (documentDetailsEnv == null)
            {
                return;
            }

            // A zero or negative supplier id skips the database call entirely.
            if (documentDetailsEnv.IdSupplier <= 0)
            {
                return;
            }

            object incomingNumber = DBNull.Value;
            // A null or empty number is sent as NULL, not as an empty string.
            if (!string.IsNullOrEmpty(documentDetailsEnv.DocumentNumber))
            {
                incomingNumber = documentDetailsEnv.DocumentNumber;
            }

            object incomingDate = DBNull.Value;
            // The strict bounds send DateTime.MinValue, the default, and any other date outside
            // the SqlDateTime range as NULL instead of passing a value SQL Server cannot store.
            if (SqlDateTime.MinValue.Value < documentDetailsEnv.DocumentDate && documentDetailsEnv.DocumentDate < SqlDateTime.MaxValue.Value)
            {
                incomingDate = documentDetailsEnv.DocumentDate;
            }

            object incomingGuid = DBNull.Value;
            try
            {
                var guid = documentDetailsEnv.IdInvoiceGlobal;
                // Guid.Empty is sent as NULL, like a guid that cannot be read at all.
                if (guid != Guid.Empty)
                {
                    incomingGuid = guid;
                }
            }
            catch (NotSupportedException)
            {
                /*Сюда можем свалиться, если вдруг окажемся в режиме автоприемки или в корзине.
                  Для таких документов гуида нет, так что проверка по гуиду не выполняется.*/
            }

            // Which combination of number, date, supplier and guid counts as a duplicate is
            // decided inside the stored procedure; only its scalar result is used here.
            var retCode = CustomDataService.ExecStoredProc(
                "USP_INVOICE_IS_ALREADY_LOADED",
                new[] {
                    CustomDataService.CreateSqlParameter("@INCOMING_NUMBER", SqlDbType.VarChar, 50, incomingNumber),
                    CustomDataService.CreateSqlParameter("@INCOMING_DATE", SqlDbType.DateTime, incomingDate),
                    CustomDataService.CreateSqlParameter("@ID_SUPPLIER", SqlDbType.BigInt, documentDetailsEnv.IdSupplier),
                    CustomDataService.CreateSqlParameter("@ID_INVOICE_GLOBAL", SqlDbType.UniqueIdentifier, incomingGuid)
                }).AsScalar();

            // Any non-null scalar counts as "already loaded"; its value is not inspected.
            if (retCode != null)
            {
                message = SysMessage.GetMessage("DATA_CONTROL_INVOICE_ALREADY_LOADED");

                // The configuration is read again for each match, so a changed action takes effect
                // without rebuilding this logic.
                var config = GetCurrentAlreadyLoadedConfig();
                // For any other action the detail message is set but summaryMessage stays null.
                switch (config._Action.Action)
                {
                    case SupplierDataCheckAction.Warn:
                    case SupplierDataCheckAction.Lock:
                        summaryMessage = message;
                        break;
                }
            }
        }

        /// <summary>
        /// Creates a new SupplierDataChecks_BL on each call and loads the record whose key equals
        /// this check's mnemocode.
        /// </summary>
        private static SUPPLIER_DATA_CHECK GetCurrentAlreadyLoadedConfig()
        {
            var bl = new SupplierDataChecks_BL();
            var record = bl.GetById("INVOICE_ALREADY_LOADED");
            return record;
        }
    }
}
