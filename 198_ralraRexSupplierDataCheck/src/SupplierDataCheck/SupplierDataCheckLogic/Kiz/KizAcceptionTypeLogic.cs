/*
 * Compares the acceptance type recorded on the document with the one stored for its supplier in
 * the CONTRACTOR table. The value is read with Dapper over a new connection on each call. The
 * query runs only when the environment has document details, a positive supplier id and a document
 * acceptance type. A mismatch sets one message as both outputs; every other path ends with both
 * outputs null.
 */
using ralraRex.CommonEx;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using ralraRex.SupplierDataCheck.Interfaces;

using Dapper;
using System.Data.SqlClient;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic.Kiz
{
    /// <summary>
    /// Проверка типа акцепта и типа акцепта документа
    /// </summary>
    public class KizAcceptionTypeLogic : ISupplierDataCheckLogic
    {
        public void InitParameters(ISupplierDataCheckParameter parameter)
        {
        }

        /// <summary>
        /// Fails when the document acceptance type differs from the supplier's stored type; a missing
        /// supplier or a null stored type passes.
        /// </summary>
        public void Check(
            ISupplierDataCheckEnvironment environment, 
            ISupplierDataCheckItem item, 
            SupplierDataCheckValidationState state, 
            IEntityCache cache, 
            out string message, 
            out string summaryMessage)
        {
            var details = environment as ISupplierDataCheckEnvironmentDocumentDetails;
            if (details != null)
            {
                // A supplier id of 0 or below, or a document without an acceptance type, skips the
                // check with no database query.
                if (details.IdSupplier > 0)
                {
                    if (details.KizAcceptionType.HasValue)
                    {
                        const string SQL = 
                            "select top 1 KIZ_ACCEPTION_TYPE from CONTRACTOR where ID_CONTRACTOR = @IdContractor";

                        using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
                        {
                            connection.Open();

                            // QueryFirstOrDefault yields null both when the contractor row is
                            // missing and when its column is null. Either case passes.
                            var type = connection.QueryFirstOrDefault<short?>(SQL, new { IdContractor = details.IdSupplier });
                            if (type.HasValue)
                            {
                                if (details.KizAcceptionType.Value != type.Value)
                                {
                                    message = SysMessage.GetMessage("DATA_CONTROL_CHK_KIZ_ACCEPTION_TYPE");
                                    summaryMessage = message;

                                    // Returning here keeps the message from being cleared by the
                                    // assignments at the end of the method.
                                    return;
                                }
                            }
                        }
                    }
                }
            }

            message = null;
            summaryMessage = null;
        }
    }
}
