/*
 * Validation error for a register price above the highest actual registered price of the goods for
 * the date. A null cache, a zero price or no qualifying prices leave the messages unset.
 */
namespace ralraRex.SupplierDataCheck.RegisterPrices.Validation {
	using System;
	using System.Linq;
	using ralraRex.CommonEx;
	using ralraRex.CommonEx.Base.Validation;

	/// <summary>
	/// Цена больше зарегистрированной
	/// </summary>
	internal class HighRegisterPriceValidationError : BaseSummaryValidationError {
		public HighRegisterPriceValidationError(RegisterPriceCache cache, DateTime dt, long idGoods, decimal registerPrice) {
			if (cache == null)
				return;
			if (registerPrice == 0)
				return;
			// Besides GetActual's window, this keeps only prices dated on or before dt. For
			// example, with actual prices 100 and 120, an entered 130 sets the message and 120
			// does not.
			var prices = cache.GetActual(dt, idGoods).Where(price => price.Date <= dt).ToArray();
			if (prices.Length == 0)
				return;
			var maxRegisterPrice = prices.Select(min => min.Price).Max();
			if (maxRegisterPrice < registerPrice) {
				_message = SysMessage.GetMessage("GENERAL_HIGH_REGISTER_PRICE_VALIDATION", dt);
				_summaryMessage = SysMessage.GetMessage("GENERAL_HIGH_REGISTER_PRICE_VALIDATION_S", dt);
			}
		}
	}
}
