using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.StockRobot;

namespace ralraRex.ActDeduction.Client.NEW.Client.ActDeduction.Validation
{
    /// <summary>
    /// Валидационная ошибка, для перехода документа в обработанное состояние.
    /// </summary>
    internal class UnprocessValidationError : BaseValidationError
    {
        /// <summary>
        /// Конструктор класса валидационной ошибки.
        /// </summary>
        /// <param name="actDeduction">Объект акта списания.</param>
        public UnprocessValidationError(ACT_DEDUCTION actDeduction)
        {
            // One item stored in a robot store is enough to block un-processing; when none is,
            // _message stays unset and this error carries no text.
            if (actDeduction.Items.Find(item => RobotManager.Instance.IsStockRobot(item.ID_STORE)) != null)
            {
                _message = "Нельзя разотработать документ, если была выгрузка из робота.";
            }
        }
    }
}
