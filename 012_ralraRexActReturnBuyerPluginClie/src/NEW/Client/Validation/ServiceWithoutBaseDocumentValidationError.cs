/*
 * Forbids returning services without a base document. The message is set when
 * ID_DOCUMENT_BASE_GLOBAL is empty and at least one item has ID_GOODS zero.
 */
using System;
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client.Validation
{
    internal class ServiceWithoutBaseDocumentValidationError : BaseValidationError
    {
        public ServiceWithoutBaseDocumentValidationError(ACT_RETURN_FROM_BUYER actReturnFromBuyer)
        {
            bool baseDocSelected = (actReturnFromBuyer.ID_DOCUMENT_BASE_GLOBAL != Guid.Empty);

            // A filled base document ends the check at once, before the item loop runs.
            if (baseDocSelected)
                return;
            bool serviceInList = false;

            foreach (ACT_RETURN_FROM_BUYER_ITEM item in actReturnFromBuyer.Items)
            {
                // ID_GOODS zero marks a service line, as in the other item validators. The loop
                // stops at the first one found.
                if (item.ID_GOODS == 0)
                {
                    serviceInList = true;
                    break;
                }
            }
            if (serviceInList)
            {
                _message = "Возврат услуг без указания документа основания невозможен";;
            }
        }
    }
}
