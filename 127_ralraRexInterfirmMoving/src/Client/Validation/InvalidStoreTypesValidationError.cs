/*
 * Validation, for both movements and acceptance acts, that the source and destination main stores
 * have matching types according to INTERFIRM_MOVING_BL.IsEqualsStoreTypes.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;
using ralraRex.MetaData;

namespace ralraRex.InterfirmMoving.Client.Validation
{
	/// <summary>
	/// Проверка склада на комиссионность
	/// </summary>
	internal class InvalidStoreTypesValidationError : BaseValidationError
	{
		public InvalidStoreTypesValidationError(INTERFIRM_MOVING obj)
		{
			Check(obj.ID_STORE_FROM_MAIN, obj.ID_STORE_TO_MAIN);
		}

		public InvalidStoreTypesValidationError(INTERFIRM_MOVING_ACCEPTANCE_ACT obj)
		{
			Check(obj.ID_STORE_FROM_MAIN, obj.ID_STORE_TO_MAIN);
		}

		private void Check(long idStoreFrom, long idStoreTo)
		{
			var interfirm_moving_bl = new INTERFIRM_MOVING_BL();
			// The license test runs first. Without the LicensedModules.НетКомиссионногоТовара
			// module, store types are never compared and no message is set.
			if (LicenseChecker.TryModuleLicensed(LicensedModules.НетКомиссионногоТовара) &&
				!interfirm_moving_bl.IsEqualsStoreTypes(idStoreFrom, idStoreTo))
			{
				_message =
					"Товар с комиссионного склада должен перемещаться также на комиссионный.";
			}
		}
	}
}
