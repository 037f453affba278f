/*
 * Validation error for an invoice item whose accepted, pretension and in-process quantities
 * together exceed the supplier quantity minus the moved quantity. When the quantities fit, no
 * messages are set.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.AcceptInvoice.Validation
{
	class InvalidQtyValidationError: BaseSummaryValidationError
	{
		public InvalidQtyValidationError(ACCEPT_INVOICE_ITEM item)
		{			
			if (item.QTY_SUPPLIER - item.QTY_MOVED < item.QTY_ACCEPT + item.QTY_PRETENSION + item.QTY_IN_PROCESS)
			{
				_message = "Указано неверное количество - в Обработке";
				_summaryMessage = "Для некоторых позиций указано неверное количество";
			}
			
		}
	}
}
