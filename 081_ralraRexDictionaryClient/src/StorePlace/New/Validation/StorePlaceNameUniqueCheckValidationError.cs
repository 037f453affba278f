/*
 * A validation error built by a database check, which sets its message when another store place
 * already uses the same name.
 */
using System.Data;
using System.Data.SqlClient;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.StorePlace.New.Validation
{
    internal class StorePlaceNameUniqueCheckValidationError : BaseValidationError
    {
        public StorePlaceNameUniqueCheckValidationError(StorePlace storePlace)
        {
            // Finds rows whose name equals @name, leaving out the row with this store place's own
            // id, so saving an unchanged record does not clash with itself.
            const string qText = @"select null
                  from store_place sp
                  where 1=1
                  and sp.name = @name
                  and sp.id_store_place<>@id";

            object name = CustomDataService.ExecText(qText,
              CustomDataService.CreateNullableSqlParameter("@name", SqlDbType.VarChar, storePlace.Name),
                CustomDataService.CreateNullableSqlParameter("@id", SqlDbType.UniqueIdentifier, storePlace.IdStorePlace)           
              ).AsScalar();

            // A null scalar leaves _message unset. Any other value sets the duplicate-name
            // message.
            if (name == null) return;

            _message = "Место хранения с таким наименованием уже существует";
        }
    }
}
