/*
 * Sets an error when an invoice from a non-hospital store goes to a buyer with no KIZ_CODE while
 * at least one IS_KIZ item's lot is covered by a gos contract.
 */
using System.Collections.Generic;
using System.Linq;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.Server;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;

namespace ralraRex.InvoiceOut.Validation
{
    class InvalidUnregKizCodeGoodsByGosContractValidationError : BaseValidationError
    {
        public InvalidUnregKizCodeGoodsByGosContractValidationError(INVOICE_OUT obj)
        {
            var store = new STORE_BL().Load(obj.ID_STORE) as STORE;
            // A missing store, or one with IS_HOSPITAL_APTEKA set, skips the whole check.
            if (store != null && !store.IS_HOSPITAL_APTEKA)
            {
                var contractor = new CONTRACTOR_BL().GetRow(obj.ID_CONTRACTOR_TO);
                // The code is trimmed, so a whitespace-only KIZ_CODE counts as missing, as does a
                // missing contractor.
                var contractorKizCode = contractor != null && contractor.KIZ_CODE != null ? contractor.KIZ_CODE.Trim() : null;

                if (string.IsNullOrEmpty(contractorKizCode))
                {
                    var pairs = obj.Items.Where(i => i.IS_KIZ).Select(i => new KeyValuePair<System.Guid, long>(i.ID_LOT_GLOBAL, i.ID_LOT));
                    if (pairs.Any())
                    {
                        var lotDict = new Dictionary<System.Guid, long>();
                        // The indexer overwrites existing keys, so duplicate lot GUIDs keep the
                        // last ID_LOT instead of throwing.
                        pairs.ToList().ForEach(l => lotDict[l.Key] = l.Value);

                        var isExistedGosContract = new GosContractBl().IsExistedGosContract(lotDict);
                        if (isExistedGosContract)
                        {
                            _message = "Не задан код в системе \"Маркировка\" для покупателя";
                        }
                    }
                }
            }
        }
    }
}
