/*
 * Flags an act line whose quantity is not positive. It sets a per-line message and a summary
 * message for the whole document.
 */
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActRevaluation2.Client.Validation
{
	/// <summary>
	/// Ошибка, неправильное количество
	/// </summary>
    internal class InvalidQuantityValidationError : BaseSummaryValidationError
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="item"></param>
		public InvalidQuantityValidationError(ACT_REVALUATION2_ITEM item)
		{
            // The test is <= 0, so a quantity of zero is rejected as well as a negative one.
            if (item.QUANTITY <= 0)
			{
                _message = "Указано неверное количество товара";
                _summaryMessage = "Для некоторых строк документа указано неверное количество товара";
			}
		}
	}
}
