using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActRevaluation2.Client.Validation
{
	/// <summary>
	/// Ошибка неверная розничная цена с НДС
	/// </summary>
    internal class InvalidRetailPriceVatValidationError : BaseSummaryValidationError
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="item"></param>
		public InvalidRetailPriceVatValidationError(ACT_REVALUATION2_ITEM item)
		{
            // A price of zero counts as invalid here too.
            if (item.RETAIL_PRICE_VAT <= 0)
			{
				_message = "Неверная розничная цена с НДС";
                _summaryMessage = "Для некоторых строк документа указана неверная розничная цена с НДС";
			}
		}
	}
}
