/*
 * Flags an act line whose retail price without VAT is not positive. It gives a per-line message
 * and a document summary message.
 */
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActRevaluation2.Client.Validation
{
	/// <summary>
	/// Ошибка неверная розничная цена
	/// </summary>
    internal class InvalidRetailPriceValidationError : BaseSummaryValidationError
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="item"></param>
		public InvalidRetailPriceValidationError(ACT_REVALUATION2_ITEM item)
		{
            // The test is <= 0, so a zero retail price counts as invalid along with negative ones.
            if (item.RETAIL_PRICE <= 0)
			{
				_message = "Неверная розничная цена";
                _summaryMessage = "Для некоторых строк документа указана неверная розничная цена";
			}
		}
	}
}
