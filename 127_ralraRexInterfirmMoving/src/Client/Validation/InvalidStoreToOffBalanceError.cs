/*
 * Acceptance act validation that lines flagged OFF_BALANCE may only arrive at a store whose name
 * contains "агентский договор".
 */
using System;
using System.Linq;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class InvalidStoreToOffBalanceError : BaseValidationError
    {
        public InvalidStoreToOffBalanceError(INTERFIRM_MOVING_ACCEPTANCE_ACT movement)
        {
            var storeTo = new STORE_BL().Load(movement.ID_STORE_TO_MAIN) as STORE;
            // A destination store that cannot be loaded is reported as its own error, and the line
            // check is skipped.
            if (storeTo == null)
            {
                _message = @"Не найден склад получателя для проверки ""Склад для товара с признаком ""Забаланс""";
                return;
            }

            // A single OFF_BALANCE line is enough to trigger the name check. A document with no
            // such lines, or no lines at all, passes whatever the store.
            if (movement.Items.Any(i => i.OFF_BALANCE) && !storeTo.NAME.ToLower().Contains("агентский договор"))
            {
                _message = @"Товар с признаком ""Забаланс"" разрешено приходовать только на склад ""Агентский договор""";
            }
        }
    }
}
