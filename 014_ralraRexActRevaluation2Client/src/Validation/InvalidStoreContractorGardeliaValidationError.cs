/*
 * Document-level check for transfers under the Gardelia module license. When a target store is
 * set, the source and target stores must each belong to a contractor that the database function
 * is_contractor_self marks as self. Otherwise one message is set.
 */
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Data;
using System.Data.SqlClient;

namespace ralraRex.ActRevaluation2.Client.Validation
{
	/// <summary>
	/// Данные об ошибке некорректного указания складов, когда включено правило дистрибьютора
	/// </summary>
	internal class InvalidStoreContractorGardeliaValidationError : BaseValidationError
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="obj"></param>
		public InvalidStoreContractorGardeliaValidationError(ACT_REVALUATION2 obj)
		{
			// A target store id of zero or below means there is no transfer, so nothing is
			// checked.
			if (obj.ID_STORE_TO > 0 && LicenseChecker.TryModuleLicensed(LicensedModules.Gardelia))
			{
				if (!StoreContractorIsSelf(obj.ID_STORE)
				    ||
				    !StoreContractorIsSelf(obj.ID_STORE_TO))
				{
					_message = "Нельзя перемещать со складов/на склады других аптек.";
				}
			}
		}

		/// <summary>
		/// Runs one query per call, so the constructor can reach the database up to twice. The ||
		/// skips the second query when the source store already fails.
		/// </summary>
		private bool StoreContractorIsSelf(long idStore)
		{
			const string SCRIPT =
				@"select 1
        from store
        where id_store = @id
        and dbo.is_contractor_self(id_contractor)=1";
			object val =
				CustomDataService.ExecText(SCRIPT,
				                           new[] { CustomDataService.CreateNullableSqlParameter("@id", SqlDbType.BigInt, idStore) }).
					AsScalar();
			return Utils.GetBool(val);
		}
	}
}
