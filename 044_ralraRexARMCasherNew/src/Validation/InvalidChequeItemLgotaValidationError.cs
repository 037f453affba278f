/*
 * For a preferential-recipe cheque with a credit of 100, checks each IS_KIZ item's marking codes
 * with the registrator driver when it is enabled. Blank codes are skipped, and checking stops at
 * the first rejected code, which sets the error messages.
 */
using static ralraRex.ARMCasher.BusinessLogic.AppConfigurator;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.RegistratorWrapper;
using ralraRex.ARMCommon.Log;

namespace ralraRex.ARMCasherNew.Validation
{
	class InvalidChequeItemLgotaValidationError : BaseSummaryValidationError
	{
		public InvalidChequeItemLgotaValidationError(CHEQUE cheque, CHEQUE_ITEM item)
		{
			var kizItems = item.Kiz;
			//Проверка киза в регистраторе
			if (RegistratorSettings.RvEnabled && cheque.IsLgotaRecipe && item.IS_KIZ && cheque.LGOTA_RECIPE_CREDIT == 100)
			{
				bool isCodeCorrect = true;
				foreach (var kiz in kizItems)
				{
					var barCode = kiz.BARCODE;
					if (!string.IsNullOrEmpty(barCode))
					{
						isCodeCorrect &= RegistratorWrapper.RegistratorWrapper.Driver.CheckMarkingsCodes(barCode, 10);
						if (!isCodeCorrect)
							break;
					}
				}

				if (!isCodeCorrect)
				{
					_message = "Киз не прошел проверку в РВ";

					_summaryMessage = "Для некоторых строк не действителен КИЗ";
				}
			}
		}
	}
}
