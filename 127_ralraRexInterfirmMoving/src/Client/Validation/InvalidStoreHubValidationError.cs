/*
 * Restricts movements that start at a store of type HUB. The check compares the store type codes
 * and contractors of the sending and receiving main stores.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.Server;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class InvalidStoreHubValidationError : BaseValidationError
    {
        public InvalidStoreHubValidationError(INTERFIRM_MOVING obj)
        {
            INTERFIRM_MOVING_BL bl = new INTERFIRM_MOVING_BL();
            CONTRACTOR_BL contractorBl = new CONTRACTOR_BL();
            STORE_BL storeBl = new STORE_BL();
            STORE_TYPE_BL storeTypeBl = new STORE_TYPE_BL();
            var storeFrom = storeBl.Load(obj.ID_STORE_FROM_MAIN) as Dictionary.BusinessObjects.STORE;
            var storeTo = storeBl.Load(obj.ID_STORE_TO_MAIN) as Dictionary.BusinessObjects.STORE;
            // If either store or either contractor cannot be loaded, no message is set.
            if (storeFrom != null && storeTo != null)
            {
                var storeTypeFrom = storeTypeBl.Load(storeFrom.ID_STORE_TYPE_GLOBAL);
                var storeTypeTo = storeTypeBl.Load(storeTo.ID_STORE_TYPE_GLOBAL);
                // A missing store type gives an empty code, which never equals HUB.
                string storeTypeCodeFrom = storeTypeFrom != null ? storeTypeFrom.MNEMOCODE : string.Empty;
                string storeTypeCodeTo = storeTypeTo != null ? storeTypeTo.MNEMOCODE : string.Empty;
                var contractorFrom = contractorBl.Load(storeFrom.ID_CONTRACTOR) as Dictionary.BusinessObjects.CONTRACTOR;
                var contractorTo = contractorBl.Load(storeTo.ID_CONTRACTOR) as Dictionary.BusinessObjects.CONTRACTOR;
                if (contractorFrom != null && contractorTo != null)
                {
                    // With the same non-empty INN, a HUB sender may move goods only to a HUB
                    // store. With different or missing INNs, a HUB sender may ship only to a
                    // contractor flagged IS_HUB. A non-HUB sender never gets this error.
                    if (!string.IsNullOrEmpty(contractorFrom.INN) && !string.IsNullOrEmpty(contractorTo.INN) && contractorFrom.INN == contractorTo.INN)
                    {
                        if (storeTypeCodeFrom == "HUB")
                        {
                            if (storeTypeCodeTo != "HUB")
                            {
                                _message = "Перемещение со склада типа HUB допустимо только на склад того же типа.";
                            }
                        }
                    }
                    else
                    {
                        if (storeTypeCodeFrom == "HUB")
                        {
                            if (!contractorTo.IS_HUB)
                            {
                                _message = "Аптека получатель не является Хабом и относится к другому юр.лицу. Создание документа запрещено.";
                            }
                        }
                    }
                }
            }
        }
    }
}
