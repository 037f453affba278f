using static ralraRex.ARMCasher.BusinessLogic.AppConfigurator;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ARMCasherNew.Validation
{
	/// <summary>
	/// Ошибка в проверке КИЗа строки по ККМ
	/// </summary>
	class InvalidChequeItemKizOnKKMValidationError: BaseSummaryValidationError
	{
		/// <summary>
		/// Ошибка в проверке КИЗа строки по ККМ
		/// </summary>
		public InvalidChequeItemKizOnKKMValidationError(CHEQUE_ITEM item)
		{
			// Checks marking codes only when the fiscal register is enabled. Every code is checked
			// and none breaks out early, so one failed code is enough to set the error.
			if (item.IS_KIZ && KKMSettings.kkmEnable )
			{
				foreach (var kiz in item.Kiz)
				{
					var isChecked = ChequeManager.CheckKizMark(kiz.BARCODE, item.Numerator, item.Denominator, item.QUANTITY, KKMWrapper.KMProcessType.KMProcessTypeCheck);

					if (!isChecked)
					{
						_message = "КИЗ не был проверен средствами ККМ";

						_summaryMessage = "Для некоторых строк не проверены КИЗ по ККМ";
					}
				}
			}
		}
	}
}
