/*
 * Acceptance act validation that loads both main stores through STORE_BL and looks for the
 * substring "комиссия" in their lowercased names.
 */
using System;
using System.Linq;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    ///<summary>
    /// Проверка ( фактически вторая ) на отсутствие комиссионного товара на обычном складе
    ///</summary>
    internal class InvalidStoreFromMainStoreToMainComissionError : BaseValidationError
    {
        public InvalidStoreFromMainStoreToMainComissionError(INTERFIRM_MOVING_ACCEPTANCE_ACT obj)
        {
            var storeFrom = new STORE_BL().Load(obj.ID_STORE_FROM_MAIN) as STORE;

            var storeTo = new STORE_BL().Load(obj.ID_STORE_TO_MAIN) as STORE;

            // If either store fails to load, no message is set. Only a source without "комиссия"
            // moving into a destination with it is rejected. For example, "Основной" into
            // "Комиссия" fails, while the reverse passes.
            if (storeFrom != null && storeTo != null
                && (!storeFrom.NAME.ToLower().Contains("комиссия") && storeTo.NAME.ToLower().Contains("комиссия")))
            {
                _message = "Не разрешено принимать товары на склад комиссия с некомиссионного склада.";
            }
        }
    }
}
