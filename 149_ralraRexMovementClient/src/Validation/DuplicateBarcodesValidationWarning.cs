/*
 * Mirrors DuplicateBarcodesValidationError: when Gspo is on or the user is an admin, a repeated
 * manufacturer barcode on a movement to a stock robot store is reported as a warning instead of an
 * error.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.MetaData.Client;
using ralraRex.Movement.BusinessObjects;
using ralraRex.StockRobot;
using ralraRex.CommonEx.Base.Validation;
using System;

namespace ralraRex.Movement.Client.Validation
{

    /// <summary>
    /// Предупреждение о дублировании штрихкодов производителей
    /// </summary>
    internal class DuplicateBarcodesValidationWarning : BaseValidationWarning
    {
        public DuplicateBarcodesValidationWarning(MOVEMENT obj, MOVEMENT_ITEM item, Func<MOVEMENT_ITEM, bool> callback)
        {
            // This test is the negation of the error class's first two conditions, so at most one
            // of the two barcode checks applies for a given user.
            if (MovementItemUtils.Gspo || SecurityContextEx.Context.User.Is_admin)
            {
                if (RobotManager.Instance.IsStockRobot(obj.ID_STORE_TO) && callback(item))
                {
                    _message = "Товар с таким штрихкодом производителя уже был добавлен.";
                }
            }
        }
    }
}
