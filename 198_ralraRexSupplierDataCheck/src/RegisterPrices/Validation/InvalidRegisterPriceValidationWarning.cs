/*
 * Validation warning raised when a non-zero entered register price equals none of the actual
 * registered prices of the goods for the date. A null cache or a zero price leaves the message
 * unset.
 */
namespace ralraRex.SupplierDataCheck.RegisterPrices.Validation {
	using System;
	using ralraRex.CommonEx;
	using ralraRex.CommonEx.Base.Validation;

	/// <summary>
	/// Не верная цена регистрации
	/// </summary>
	internal class InvalidRegisterPriceValidationWarning : BaseValidationWarning {
		public InvalidRegisterPriceValidationWarning(RegisterPriceCache cache, DateTime dt, long idGoods, decimal registerPrice) {
			if (cache == null)
				return;
			if (registerPrice == 0)
				return;
			if (!cache.ExistsPrice(dt, idGoods, registerPrice)) {
				_message = SysMessage.GetMessage("GENERAL_INVALID_REGISTER_PRICE_VALIDATION");
			}
		}
	}
}
