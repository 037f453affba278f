/*
 * Blocks unprocessing when any item's store is one that RobotManager.Instance reports as a stock
 * robot.
 */
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.StockRobot;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client.Validation
{
    internal class UnprocessValidationError : BaseValidationError
    {
        /// <summary>
        /// Проверка на совместимость распроведения и робота
        /// </summary>
        /// <param name="actReturnFromBuyer"></param>
        public UnprocessValidationError(ACT_RETURN_FROM_BUYER actReturnFromBuyer)
        {
            // Find returns the first item whose ID_STORE belongs to a robot store. A null result
            // means none does, and the message stays unset.
            if (actReturnFromBuyer.Items.Find(item => RobotManager.Instance.IsStockRobot(item.ID_STORE)) != null)
            {
                _message = "Нельзя разотработать документ, если была загрузка в робот.";
            }
        }
    }
}
