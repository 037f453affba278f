/*
 * Blocks a movement between two stores whose external store settings have different store_type
 * values, using a single query through CustomDataService.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Server;
using ralraRex.Movement.BusinessObjects;
using System.Data.SqlClient;
using System.Data;

namespace ralraRex.Movement.Client.Validation
{

    /// <summary>
    /// Провека на различия типов складов Модуль Склад
    /// </summary>
    internal class InvalidExternalStoresValidationError : BaseValidationError
    {

        public InvalidExternalStoresValidationError(MOVEMENT obj)
        {
            // The inner join yields a row only when both stores have settings rows and their
            // store_type values differ, so a store with no settings row never triggers this error;
            // both store ids are passed as BigInt parameters.
            object result = CustomDataService.ExecText(@"
SELECT NULL WHERE EXISTS (SELECT NULL
    FROM EXTERNAL_STORE_SETTINGS ESSFROM, EXTERNAL_STORE_SETTINGS ESSTO
    WHERE ESSFROM.ID_STORE = @ID_STORE_FROM
    AND ESSTO.ID_STORE = @ID_STORE_TO
    AND ESSFROM.store_type <> ESSTO.store_type)",
                CustomDataService.CreateSqlParameter("@ID_STORE_FROM", SqlDbType.BigInt, obj.ID_STORE_FROM),
                CustomDataService.CreateSqlParameter("@ID_STORE_TO", SqlDbType.BigInt, obj.ID_STORE_TO)).AsScalar();

            // Any non-null scalar is taken as the mismatch that the query found.
            if (result != null)
                _message = "Нельзя создавать перемещения между разнотипными складами модуля Склад";
        }
    }
}
