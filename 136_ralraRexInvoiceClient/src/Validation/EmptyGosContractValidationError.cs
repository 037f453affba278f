/*
 * Raises an error when an invoice with a store has no state contract, and the store's type has a
 * named attribute set to true. The attribute id is looked up by name once and kept in a static
 * field. If that lookup finds nothing, the constructor leaves no message, and the lookup is tried
 * again on the next construction.
 */
using System;
using System.Data.SqlClient;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.MetaData.Server;
using Dapper;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    internal class EmptyGosContractValidationError : BaseValidationError
    {
        public EmptyGosContractValidationError(INVOICE invoice)
        {
            // The cached id is shared by all instances, so after the first successful lookup no
            // further attribute query runs.
            if (_attributeId == null)
            {
                if (TryGetAttributeId(out Guid id))
                    _attributeId = id;
                else
                    return;
            }

            // The database query runs last, so it is skipped for invoices with store 0 or with a
            // contract already set.
            if (invoice.ID_STORE != 0 && invoice.ID_GOS_CONTRACT == Guid.Empty && IsValidationRequired(invoice.ID_STORE))
                _message = SysMessage.GetMessage("INVOICE_EMPTY_GOS_CONTRACT_VALIDATION");
        }

        #region private

        private const string AttributeName = "Обязательное заполнение госконтракта в приходной накладной";
        private static Guid? _attributeId;

        /// <summary>
        /// Returns true when a non-deleted attribute value of 1 links the store's non-deleted store
        /// type to the cached attribute. With no matching row the scalar is null and Dapper yields
        /// false. Each call opens its own connection.
        /// </summary>
        private static bool IsValidationRequired(long storeId)
        {
            using (var connection = new SqlConnection(new DataService_BL().ConnectionString))
            {
                return connection.ExecuteScalar<bool>(@"
                SELECT 1 
                FROM dbo.ATTRIBUTE_VALUES av
                    JOIN dbo.STORE_TYPE st ON st.ID_STORE_TYPE_GLOBAL = av.ID_OBJECT
                    JOIN dbo.STORE s ON s.ID_STORE_TYPE_GLOBAL = st.ID_STORE_TYPE_GLOBAL
                WHERE av.ID_ATTRIBUTE = @attributeId AND s.ID_STORE = @storeId AND CAST(av.VALUE AS bit) = 1
                    AND av.DATE_DELETED IS NULL AND st.DATE_DELETED IS NULL AND s.DATE_DELETED IS NULL",
                        new
                        {
                            attributeId = _attributeId,
                            storeId = storeId
                        }
                    );
            }
        }

        /// <summary>
        /// QuerySingleOrDefault gives Guid.Empty when no attribute has this name and throws if more
        /// than one matches.
        /// </summary>
        private static bool TryGetAttributeId(out Guid id)
        {
            using (var connection = new SqlConnection(new DataService_BL().ConnectionString))
            {
                id = connection.QuerySingleOrDefault<Guid>(
                    "SELECT ID_ATTRIBUTE FROM dbo.ATTRIBUTE WHERE NAME = @AttributeName AND DATE_DELETED IS NULL",
                    new { AttributeName });
            }

            // Guid.Empty counts as not found, so the caller does not cache it.
            return id != Guid.Empty;
        }

        #endregion
    }
}
