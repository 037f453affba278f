/*
 * Flags a cheque line whose lot arrived after the recipe's sale date, comparing dates only; a sale
 * date of DateTime.MinValue skips the check.
 */
using System;

using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ARMCasherNew.Validation
{
	class InvalidChequeItemLotDocDateValidationError : BaseSummaryValidationError
	{
		public InvalidChequeItemLotDocDateValidationError(DateTime lgotaRecipeSaleDate, DateTime lotDocDate)
		{
			if (lgotaRecipeSaleDate == DateTime.MinValue)
				return;

			if (lgotaRecipeSaleDate.Date >= lotDocDate.Date)
				return;

			_message = "Дата прихода партии больше чем дата продажи";

			_summaryMessage = "Для некоторых строк чека указана неверная дата прихода партии";
		}
	}
}
