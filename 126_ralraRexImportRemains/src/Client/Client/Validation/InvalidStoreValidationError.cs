/*
 * Validates the store of an import-remains document. A store identifier of zero or less fails at
 * once. Otherwise the new store's contractor is looked up, and a second query checks whether the
 * saved document's store had a different contractor while the document has been replicated. Both
 * queries run against the database during construction.
 */
using System;
using System.Data.SqlClient;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.ImportRemains.Server;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.ImportRemains.Client.Client.Validation {
	internal class InvalidStoreValidationError : BaseValidationError {
		public InvalidStoreValidationError(IMPORT_REMAINS obj) {
			if (obj.ID_STORE <= 0) {
				_message = "Не выбран склад";
				return;
			} else if (IsStoreToHasBeenChanged8DocHasBeenReplicated(obj.ID_IMPORT_REMAINS_GLOBAL, GetStoreContractor(obj.ID_STORE))) {
                this._message = "Запрещена смена контрагента, если документ был реплицирован";
                return;
			}
		}

		private static bool IsStoreToHasBeenChanged8DocHasBeenReplicated(Guid idDocGlobal, long idContractorNew) {
			var ret = CustomDataService.ExecText(@"
          DECLARE @ID_IMPORT_REMAINS_GLOBAL_DB uniqueidentifier 
          DECLARE @ID_CONTRACTOR_DB bigint 
          DECLARE @RETURN int 

          SELECT TOP 1 
            @ID_IMPORT_REMAINS_GLOBAL_DB = IMP.ID_IMPORT_REMAINS_GLOBAL, 
            @ID_CONTRACTOR_DB = S.ID_CONTRACTOR 
            FROM IMPORT_REMAINS IMP
            LEFT JOIN STORE S ON IMP.ID_STORE = S.ID_STORE
            WHERE IMP.ID_IMPORT_REMAINS_GLOBAL = @idDocGlobal 

          IF @ID_IMPORT_REMAINS_GLOBAL_DB IS NOT NULL 
          BEGIN 
            IF @ID_CONTRACTOR_DB <> @idContractorNew AND DBO.FN_IsDocHasBeenReplicated( 30, @ID_IMPORT_REMAINS_GLOBAL_DB )=1 
              SET @RETURN = 1
          END

          SELECT IsNULL(@RETURN,0) as [RETURN] ",
					new[] {
						CustomDataService.CreateNullableSqlParameter("@idDocGlobal", System.Data.SqlDbType.UniqueIdentifier, idDocGlobal),
						CustomDataService.CreateNullableSqlParameter("@idContractorNew", System.Data.SqlDbType.BigInt, idContractorNew),
					});
			return Utils.GetBool(ret.AsScalar());
		}

		private static long GetStoreContractor(long idStore) {
			var ret = CustomDataService.ExecText("SELECT ID_CONTRACTOR FROM STORE WHERE ID_STORE = @id"
				, new[]{
					CustomDataService.CreateNullableSqlParameter("@id", System.Data.SqlDbType.BigInt, idStore)
				});
			return Utils.GetLong(ret.AsScalar());
		}
	}
}
