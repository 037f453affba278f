/*
 * Stops goods from moving out of a commission store or an agent-contract store into a store of a
 * different kind. The kind is judged only by a substring in each store's lowercased name.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Movement.BusinessObjects;
using System.Linq;

namespace ralraRex.Movement.Client.Validation
{
    /// <summary>
    /// Валидация наименования склада
    /// </summary>
    internal class InvalidStoreFromStoreToComissionAgentContractValidationError : BaseValidationError
    {
        public InvalidStoreFromStoreToComissionAgentContractValidationError(MOVEMENT obj)
        {
            var storeFrom = new STORE_BL().Load(obj.ID_STORE_FROM) as STORE;
            var storeTo = new STORE_BL().Load(obj.ID_STORE_TO) as STORE;
            // If either store fails to load, no check is made.
            if (storeFrom != null && storeTo != null)
            {
                // The commission test runs first and returns when it fails, so a move that breaks
                // both rules gets only the commission message. Example: 'Склад Комиссия' to
                // 'Основной' fails, while the reverse direction passes.
                if (storeFrom.NAME.ToLower().Contains("комиссия") && !storeTo.NAME.ToLower().Contains("комиссия"))
                {
                    _message = "Не разрешено перемещать товары с комиссионного склада на некомиссионный склад.";
                    return;
                }
                else if (storeFrom.NAME.ToLower().Contains("агентский договор") && !storeTo.NAME.ToLower().Contains("агентский договор"))
                {
                    _message = "Не разрешено перемещать товары со склада \"Агентский договор\" на склад, не являющийся складом \"Агентский договор\".";
                    return;
                }
            }

        }
    }
}
