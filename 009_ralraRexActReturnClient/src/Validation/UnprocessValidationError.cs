/*
 * Builds a validation error that blocks unprocessing of a return act when RobotManager reports any
 * item's store as a stock-robot store.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.StockRobot;

namespace ralraRex.ActReturn.Client.Validation
{
    /// <summary>
    /// ralraRex-9273 запрет разотработки при участии в момент отработки в роботе
    /// </summary>
    class UnprocessValidationError : BaseValidationError
    {
        public UnprocessValidationError(ActReturnToContractor actReturnToContractor)
        {
            // Find yields null when no item's store is a robot store; only a match sets the
            // message.
            var isError = actReturnToContractor.Items.Find(item => RobotManager.Instance.IsStockRobot(item.ID_STORE)) == null;
            if (!isError)
            {
                _message = "Нельзя разотработать документ, если была выгрузка из робота.";
            }

        }



    }
}
