/*
 * Warns when an internet order whose parent global id equals the invoice's ID_DOC_BASE_GLOBAL is
 * already in the Sent state. The lookup covers orders from DateTime.MinValue up to now, with the
 * filter passed as a condition string.
 */
using System.Linq;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InternetOrder.BusinessLogic;

namespace ralraRex.InvoiceOut.Validation
{
    class InvalidInternetOrderSent2AptValidationWarning : BaseValidationWarning
    {
        public InvalidInternetOrderSent2AptValidationWarning(INVOICE_OUT obj)
        {
            string condition = string.Format(" IO.ID_INTERNET_ORDER_PARENT_GLOBAL = '{0}' ", obj.ID_DOC_BASE_GLOBAL);
            var internetOrders = new INTERNET_ORDER_BL().GetInternetOrders(System.DateTime.MinValue, System.DateTime.Now, true, false, condition);
            if (internetOrders.Any())
            {
                // Only the first returned order is checked; if several match the condition, the
                // rest are ignored.
                var internetOrder = internetOrders.First();
                if (internetOrder.DOCUMENT_STATE == InternetOrder.BusinessObjects.EDocState.Sent.ToString())
                {
                    _message = $"Интернет заказ {internetOrder.NUMBER_DOC}, связанный с расходной накладной, уже был отправлен в аптеку.";
                }
            }
        }
    }
}
