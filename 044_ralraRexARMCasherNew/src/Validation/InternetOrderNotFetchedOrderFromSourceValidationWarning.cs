using System.Collections.Generic;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InternetOrder.BusinessObjects;

namespace ralraRex.ARMCasherNew.Validation
{
	/// <summary>
	/// Отстуствует часть заказа из аптеки хаба.
	/// </summary>
	public class InternetOrderNotFetchedOrderFromSourceValidationWarning : BaseSummaryValidationWarning
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="orderItems">Позиции заказа.</param>
		/// <param name="incomeSource">Onlineрежим загрузки заказа с сервера.</param>
		public InternetOrderNotFetchedOrderFromSourceValidationWarning(List<INTERNET_ORDER_ITEM> orderItems, EIncomeSource incomeSource)
		{
			// Whether the hub part is missing is decided by the order items and their income
			// source; the warning is raised only on a true result.
			if (InternetOrderValidation.NotFetchedOrderFromSource(orderItems, incomeSource))
			{
				this._message = "Отстуствует часть заказа из аптеки Хаб.";
				this._summaryMessage = "Отстуствует часть заказа из аптеки Хаб.";
			}
		}
	}
}
