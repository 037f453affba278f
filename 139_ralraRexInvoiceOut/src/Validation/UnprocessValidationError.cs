/*
 * Error that blocks unprocessing when any item's store is a stock robot store. Find stops at the
 * first such item, and an empty item list sets no message.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.StockRobot;

namespace ralraRex.InvoiceOut.Validation
{
    class UnprocessValidationError : BaseValidationError
    {
        public UnprocessValidationError(INVOICE_OUT invoiceOut)
        {
            bool stockRobotItemNotExists = invoiceOut.Items.Find(item => RobotManager.Instance.IsStockRobot(item.ID_STORE)) == null;
            if (!stockRobotItemNotExists)
            {
                _message = "Нельзя разотработать документ, если была выгрузка из робота.";
            }
            
         }
    }
}
