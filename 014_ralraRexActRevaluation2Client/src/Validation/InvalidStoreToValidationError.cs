using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActRevaluation2.Client.Validation
{
	/// <summary>
	/// Данные об ошибке совпадения складов в перемешении
	/// </summary>
	internal class InvalidStoreToValidationError : BaseValidationError
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="obj"></param>
		public InvalidStoreToValidationError(ACT_REVALUATION2 obj)
		{
			// A target of 0 means no transfer is made, so equal values are only an error when a
			// transfer store is set.
			if (obj.ID_STORE_TO != 0 && obj.ID_STORE_TO == obj.ID_STORE)
			{
				_message = "Склад на который будет произведено перемещение\r\n" +
					"не должен совпадать со складом на котором производится переоценка";
			}
		}
	}
}
