using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InternetOrder.BusinessObjects;

namespace ralraRex.ARMCasherNew.Validation
{
	/// <summary>
	/// Проверка интернет-заказа/заявки, в котором заказ содержит товар, которого нет в заявке..
	/// </summary>
	public class InternetOrderExistsAnotherGoodsValidationWarning : BaseSummaryValidationWarning
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="orderItems">Позиции заказа с набранными кодами ШК по ним.</param>
		/// <param name="requestItems">Позиция заявки.</param>
		public InternetOrderExistsAnotherGoodsValidationWarning(List<INTERNET_ORDER_ITEM> orderItems, List<INTERNET_ORDER_REQUEST_ITEM> requestItems)
		{
			// A true result means the order holds goods missing from the request, so here true
			// raises the warning.
			Boolean validationError = InternetOrderValidation.ExistsAnotherGoods(orderItems, requestItems);
			if (validationError)
			{
				this._message = "Заказ содержит товары, отсутствующие в заявке.";
				this._summaryMessage = "Заказ содержит товары, отсутствующие в заявке.";
			}
		}
	}
}
