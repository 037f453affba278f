using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActRevaluation2.Client.Validation
{
	/// <summary>
	/// Данные об ошибке невыбранного склада
	/// </summary>
	internal class InvalidStoreValidationError : BaseValidationError
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="obj"></param>
		public InvalidStoreValidationError(ACT_REVALUATION2 obj)
		{
			// 0 means no store has been selected.
			if (obj.ID_STORE == 0)
			{
				_message = "Не выбран склад";
			}
		}
	}
}
