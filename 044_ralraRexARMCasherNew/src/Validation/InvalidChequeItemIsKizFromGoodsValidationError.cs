/*
 * Flags a cheque item whose goods require KIZ marks while the item itself isn't marked IS_KIZ. The
 * check runs only when the constant read below is set and not "0".
 */
using System.Linq;

using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ARMCasherNew.Validation
{
	class InvalidChequeItemIsKizFromGoodsValidationError : BaseSummaryValidationError
	{
		/// <summary>
		/// Ошибка в проверке <see cref="CHEQUE_ITEM.IS_KIZ_FROM_GOODS"/>
		/// </summary>
		public InvalidChequeItemIsKizFromGoodsValidationError(CHEQUE_ITEM item)
		{
			var configurationValue = CONSTANT_BL.GetValue("CHECK_IS_KIZ_FLAG_IN_GOODS_FOR_CHEQUE_ITEM_ARM");

			if (string.IsNullOrWhiteSpace(configurationValue) || configurationValue == "0")
				return;

			if (item.IS_KIZ_FROM_GOODS && !item.IS_KIZ)
			{
				if (!item.Kiz.Any())
				{
					_message = "Не заведен КИЗ";

					_summaryMessage = "Для некоторых строк не заведены КИЗ";
					return;
				}

				// Items not split by ratio need mark quantities that add up to at least QUANTITY;
				// split items pass once any mark exists.
				if (!item.IsRatioDisassemled)
				{
					if (item.Kiz.Select(x => x.QUANTITY).Sum() < item.QUANTITY)
					{
						_message = "Не для всего количества товара заведены КИЗ";

						_summaryMessage = "Для некоторых строк не заведены КИЗ";
					}
				}
			}
		}
	}
}
