/*
 * Raises a summary error for a repeated manufacturer barcode on a movement line, but only for
 * users who are not admins while Gspo is off; DuplicateBarcodesValidationWarning covers the
 * opposite case with a warning.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Movement.BusinessObjects;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.MetaData.Client;
using ralraRex.StockRobot;
using System;

namespace ralraRex.Movement.Client.Validation
{

    /// <summary>
    /// Проверка одинаковых штрихкодов (для GSPO)
    /// </summary>
    internal class DuplicateBarcodesValidationError : BaseSummaryValidationError
    {
        public DuplicateBarcodesValidationError(MOVEMENT obj, MOVEMENT_ITEM item, Func<MOVEMENT_ITEM, bool> callback)
        {
            // The callback runs last and only when the destination store is a stock robot, because
            // && stops at the first false test; the callback decides whether this line's barcode
            // repeats.
            if (!MovementItemUtils.Gspo && !SecurityContextEx.Context.User.Is_admin && RobotManager.Instance.IsStockRobot(obj.ID_STORE_TO) && callback(item))
            {
                _message = "Товар с таким штрихкодом производителя уже был добавлен.";
                _summaryMessage = "Найдены одинаковые штрихкоды производителей.";
            }
        }
    }
}
