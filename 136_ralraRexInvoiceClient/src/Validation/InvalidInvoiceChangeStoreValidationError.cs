/*
 * Raises an error when the INVOICE_CHANGE_STORE option is enabled and the store's type appears in
 * that option's store type list. One constructor loads the store by id, and the other takes an
 * already loaded store.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.BusinessObjects.SysOptions;

namespace ralraRex.Invoice.Client.Validation
{
    class InvalidInvoiceChangeStoreValidationError : BaseValidationError
    {
        public InvalidInvoiceChangeStoreValidationError(long idStore)
        {
            var sysInvoiceChangeStoreOption = SysOption.GetValue<SysOptionInvoiceChangeStore>("INVOICE_CHANGE_STORE");
            if (sysInvoiceChangeStoreOption != null && sysInvoiceChangeStoreOption.Enabled)
            {
                // A direct cast. A null result passes through, and that case gives no message.
                var store = (STORE)new STORE_BL().Load(idStore);
                if (store != null)
                {
                    if (sysInvoiceChangeStoreOption.StoreTypeList.Contains(store.ID_STORE_TYPE_GLOBAL))
                        _message = SysMessage.GetMessage("INVOICE_INVALID_INVOICE_CHANGE_STORE_VALIDATION");
                }
            }
        }

        public InvalidInvoiceChangeStoreValidationError(STORE store)
        {
            // Applies the same rule as the id constructor but with no load. A null store gives no
            // message.
            var sysInvoiceChangeStoreOption = SysOption.GetValue<SysOptionInvoiceChangeStore>("INVOICE_CHANGE_STORE");            if (sysInvoiceChangeStoreOption != null && sysInvoiceChangeStoreOption.Enabled && store != null)
            {                if (sysInvoiceChangeStoreOption.StoreTypeList.Contains(store.ID_STORE_TYPE_GLOBAL))
                    _message = SysMessage.GetMessage("INVOICE_INVALID_INVOICE_CHANGE_STORE_VALIDATION");            }        }
    }
}
