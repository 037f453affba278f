/*
 * Validation error for an order source name. The message is set only when NAME is null or empty;
 * otherwise _message keeps whatever the base class leaves.
 */
using ralraRex.InternetOrder.InternetOrderSource.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;
using InternetOrderSourceBusinessObjects = ralraRex.InternetOrder.InternetOrderSource.BusinessObjects;

namespace ralraRex.InternetOrder.InternetOrderSource.Client.Validation
{
	/// <summary>
	/// Проверка названия источника заказа 
	/// </summary>
	class InvalidNameValidationError : BaseValidationError
	{
		public InvalidNameValidationError(InternetOrderSourceBusinessObjects.InternetOrderSource item)
		{
			if (string.IsNullOrEmpty(item.NAME))
			{
				_message = "Не задано имя";
			}
		}
	}
}
