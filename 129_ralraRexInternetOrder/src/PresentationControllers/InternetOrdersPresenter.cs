// Written for the build: the rules by which an internet order may be processed (a deferred cheque
// created for it), which the cash register's order editor (044's InternetOrderPresenter) and
// INTERNET_ORDER_BL.IsInternetOrderReadyForProcess ask before SetDocState_PROC.
using System.Linq;
using ralraRex.InternetOrder.BusinessObjects;

namespace ralraRex.InternetOrder.PresentationControllers
{
    /// <summary>
    /// Правила отработки интернет-заказа.
    /// </summary>
    public static class InternetOrdersPresenter
    {
        /// <summary>
        /// Заказ можно отработать по состоянию: родительский заказ в состоянии SAVE, WAIT или WAIT_HUB.
        /// </summary>
        public static bool IsInternetOrderReadyForProcess(INTERNET_ORDER order)
        {
            return order != null && InternetOrderValidation.IsCanInternetOrderProc(order.ID_INTERNET_ORDER_GLOBAL,
                order.ID_INTERNET_ORDER_PARENT_GLOBAL, order.DOCUMENT_STATE, order.IS_HUB_ITEM_EXISTS, order.HUB_INVOICE_STATE);
        }

        /// <summary>
        /// Строки заказа готовы к автоматической отработке: строки есть и у каждой определена партия.
        /// </summary>
        public static bool IsInternetOrderItemReadyForProcessAuto(INTERNET_ORDER order)
        {
            return order != null && order.Items.Count > 0 && order.Items.All(x => x.ID_LOT_GLOBAL != System.Guid.Empty);
        }
    }
}
