using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    internal class InvalidInvoiceNeedGosContractValidationError : BaseValidationError
    {
        public InvalidInvoiceNeedGosContractValidationError(INVOICE invoice, GOS_CONTRACT gosContract)
        {
            // Если для склада получения установлен признак «Требуется контракт в накладной», то на клиенте необходимо проверить заполнение обязательных полей
            // «Контракт» в накладной: если не заполнено, то вывести сообщение об ошибке и отменить сохранение.
            var storeBl = new STORE_BL();
            // A store or store type that cannot be loaded skips the check instead of raising an
            // error.
            var store = (STORE)storeBl.Load(invoice.ID_STORE);

            if (store == null)
            {
                return;
            }

            var storeTypeBl = new STORE_TYPE_BL();
            var storeType = storeTypeBl.Load(store.ID_STORE_TYPE_GLOBAL);

            if (storeType == null)
            {
                return;
            }

            // Only store types that have the require-contract flag set demand a state contract on
            // the invoice.
            if (storeType.REQUIRE_INPUT_GOSCONTRACT_ON_INVOICE && gosContract == null)
            {
                _message = SysMessage.GetMessage("INVOICE_INVALID_INVOICE_NEED_GOS_CONTRACT_VALIDATION");
            }
        }
    }
}
