/*
 * Requires a base document only when BERU_FARMA is licensed and the caller passes check as true.
 */
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client.Validation
{
    internal class InvalidBaseDocValidationError : BaseValidationError
    {
        public InvalidBaseDocValidationError(bool check, ACT_RETURN_FROM_BUYER obj)
        {
            if (LicenseChecker.TryModuleLicensed(LicensedModules.BERU_FARMA))
            {
                // An empty ID_DOCUMENT_BASE_GLOBAL then sets the message. Unlicensed or unchecked
                // calls leave the message unset.
                if (check && obj.ID_DOCUMENT_BASE_GLOBAL == System.Guid.Empty)
                {
                    _message = "Не заполнен \"Документ-основание\"";
                }
            }
        }
    }
}
