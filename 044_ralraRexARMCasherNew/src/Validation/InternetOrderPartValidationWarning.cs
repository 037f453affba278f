using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InternetOrder.BusinessObjects;

namespace ralraRex.ARMCasherNew.Validation
{
	/// <summary>
	/// Проверка интернет-заказа/заявки, полного, или частичного набора.
	/// </summary>
	public class InternetOrderPartValidationWarning : BaseSummaryValidationWarning
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="orderItems">Позиции заказа.</param>
		/// <param name="requestItems">Позиции заявки.</param>
		public InternetOrderPartValidationWarning(List<INTERNET_ORDER_ITEM> orderItems, List<INTERNET_ORDER_REQUEST_ITEM> requestItems)
		{
			// Here a false result raises the warning, which is the opposite of the other-goods
			// check.
			Boolean validationError = InternetOrderValidation.EqualsOrderAndRequest(orderItems, requestItems);
			if (validationError == false)
			{
				this._message = "Заказ набран частично.";
				this._summaryMessage = "Заказ набран частично.";
			}
		}
	}
}
