/*
 * Line validation that runs only for documents with BASE_DOC_TYPE 12. It compares the total
 * quantity of the item's goods across document lines with the quantity still open in the contract.
 */
using System;
using System.Linq;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class InvalidContractItemValidationError : BaseValidationError
    {
        public InvalidContractItemValidationError(INTERFIRM_MOVING obj, INTERFIRM_MOVING_ITEM item)
        {
            if (obj.BASE_DOC_TYPE == 12)
            {
                var si = obj.Items.Where(i => i.ID_GOODS == item.ID_GOODS);

                // If no document line carries this goods ID, the "not in contract" message is set
                // and the quantity comparison is skipped.
                if (si.Count() == 0)
                {
                    _message = "Позиция не присутствует в контракте";
                    return;
                }

                // Open quantity is QUANTITY minus SATISFIED, summed over the contract lines for
                // the same goods. For example, a contract line of 10 with 4 already satisfied
                // gives 6.
                var cquantity = obj.ContractItems.Where(i => i.ID_GOODS == item.ID_GOODS).
                    Sum(i => i.QUANTITY - i.SATISFIED);

                var quantity = si.Sum(i => i.QUANTITY);

                // Document lines of 3 and 5 give 8, which is more than 6, so the "more than
                // contract" message is set. Equal totals leave the message unassigned.
                if (cquantity < quantity)
                {
                    _message = "Количество товара больше указанного в контракте";
                }
                if (cquantity > quantity)
                {
                    _message = "Количество товара меньше указанного в контракте";
                }
            }
        }
    }
}
