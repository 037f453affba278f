/*
 * Checks that the receiving pharmacy has a "Маркировка" code. The store is loaded from
 * ID_STORE_TO_MAIN. Only when that store exists and at least one item has IS_KIZ set is the
 * store's contractor looked up. If that contractor is missing, or its KIZ_CODE trims to an empty
 * string, the constructor sets a message. In every other case _message is left as the base class
 * set it.
 */
using System;
using System.Linq;
using ralraRex.InterfirmMoving.Server;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    /// <summary>
    /// Ошибки валидации связанные с вливалидными кодами маркировки товаров по контракту ГОСУДАРСТВЕННЫХ ЗАКУПОК.
    /// </summary>
    class InvalidUnregKizCodeGoodsByGosContractValidationError : BaseValidationError
    {
        public InvalidUnregKizCodeGoodsByGosContractValidationError(ralraRex.InterfirmMoving.Server.INTERFIRM_MOVING obj)
        {
            // The "as" cast turns a result of any other type into null, and a null store skips the
            // whole check.
            var store = new ralraRex.Dictionary.Server.STORE_BL().Load(obj.ID_STORE_TO_MAIN) as Dictionary.BusinessObjects.STORE;

            if (store != null)
            {
                var kizItems = obj.Items.Where(x => x.IS_KIZ);
                if (kizItems.Any())
                {
                    var recipient = new ralraRex.Dictionary.Server.CONTRACTOR_BL().GetRow(store.ID_CONTRACTOR);
                    // Trimming first means a code of only spaces, such as "   ", counts as unset.
                    string recipientKizCode = recipient == null || recipient.KIZ_CODE == null ? null : recipient.KIZ_CODE.Trim();
                    if (String.IsNullOrEmpty(recipientKizCode))
                    {
                        _message = "Не задан код в системе \"Маркировка\" для Аптеки-получателя";
                    }
                }
            }
        }
    }
}
