/*
 * Flags the first item whose store differs from the document's store. When the BERU_FARMA module
 * is licensed, the check is skipped and the message is null.
 */
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client.Validation
{
    internal class AmbiguousStoreValidationError : BaseValidationError
    {
        public AmbiguousStoreValidationError(ACT_RETURN_FROM_BUYER obj)
        {
            if (LicenseChecker.TryModuleLicensed(LicensedModules.BERU_FARMA))
                _message = null;
            else
            {
                foreach (ACT_RETURN_FROM_BUYER_ITEM item in obj.Items)
                {
                    // A zero store on either side passes. With document store 3, an item store of
                    // 0 passes and an item store of 4 fails.
                    if (obj.ID_STORE != 0 && item.ID_STORE != 0 && obj.ID_STORE != item.ID_STORE)
                    {
                        _message = string.Format("Склад партии {0} не соответствует складу, указанному в документе", item.LOT_NAME);
                        // Only the first mismatching lot name goes into the message.
                        break;
                    }
                }
            }
        }
    }
}
