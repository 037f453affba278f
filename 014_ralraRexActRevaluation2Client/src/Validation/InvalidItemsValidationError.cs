using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActRevaluation2.Client.Validation
{
	/// <summary>
	/// Ошибка отсутствует строки документа
	/// </summary>
	internal class InvalidItemsValidationError : BaseValidationError
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="obj"></param>
		public InvalidItemsValidationError(ACT_REVALUATION2 obj)
		{
			// An error is reported for both a null list and an empty one.
			if (obj.Items == null || obj.Items.Count == 0)
			{
				_message = "Не заполнены строки документа";
			}
		}
	}
}
