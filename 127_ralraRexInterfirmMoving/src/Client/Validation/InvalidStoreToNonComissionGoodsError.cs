/*
 * Acceptance act validation that rejects goods from a non-comittent contractor going into a store
 * named with "комиссия". The source store is loaded first, then the destination. A missing store
 * sets its own message and stops, so the source is reported when both are missing.
 */
using System;
using System.Linq;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class InvalidStoreToNonComissionGoodsError : BaseValidationError
    {
        public InvalidStoreToNonComissionGoodsError(INTERFIRM_MOVING_ACCEPTANCE_ACT movement)
        {
            var storeFrom = new STORE_BL().Load(movement.ID_STORE_FROM_MAIN) as STORE;
            if (storeFrom == null)
            {
                _message = "Не найден склад отправителя для проверки \"Склад для не комиссионного товара\"";
                return;
            }

            var storeTo = new STORE_BL().Load(movement.ID_STORE_TO_MAIN) as STORE;
            if (storeTo == null)
            {
                _message = "Не найден склад получателя для проверки \"Склад для не комиссионного товара\"";
                return;
            }

            // Only Item1 of the returned tuple, the comittent flag for the source store's
            // contractor, is used.
            var comittentAndMaybeInBuyersGroup = new CONTRACTOR_BL().IsComittentAndMaybeInBuyersGroup(storeFrom.ID_CONTRACTOR);
            var isComittent = comittentAndMaybeInBuyersGroup.Item1;
            // The name match is case-insensitive through ToLower. Destinations without "комиссия"
            // always pass.
            if (!isComittent && storeTo.NAME.ToLower().Contains("комиссия"))
            {
                _message = "Не комиссионный товар запрещено приходовать на склад \"комиссия\"";
            }
        }
    }
}
