/*
 * Runs KizEntityValidate on every invoice item and joins the per-item messages into one error.
 * Nothing is checked when the store is missing or is a hospital pharmacy.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.InvoiceOut;

namespace ralraRex.InvoiceOut.Validation
{
    class InvalidKizValidationError : BaseValidationError
    {
        public InvalidKizValidationError(INVOICE_OUT obj)
        {
            STORE store = new Dictionary.Server.STORE_BL().Load(obj.ID_STORE) as STORE;
            
            if(store != null && !store.IS_HOSPITAL_APTEKA)
            {

                string message = null;
                // Each message is prefixed with a newline, so a non-empty result starts with one.
                // Summary texts are discarded, and when no item fails the message stays null.
                obj.Items.ForEach(item =>
                {
                    string itemMessage = null;
                    string sumaryMessage = null;
                    ralraRex.Kiz.Presentations.BasePresentations.GTINUtilsEx.KizEntityValidate<INVOICE_OUT_ITEM>(Kiz.Extensions.Bases.Kz.UI,
                        item, ref itemMessage, ref sumaryMessage);
                    if (!String.IsNullOrEmpty(itemMessage))
                    {
                        message = message + "\n" + itemMessage;
                    }
                });
                
                _message = message;
            }
        }
    }
}
