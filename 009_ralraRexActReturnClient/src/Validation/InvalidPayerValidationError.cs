/*
 * Document-level error raised when the ACT_RETURN_PAYER_IS_REQUIRED system option reads as true
 * and ID_PAYER is 0. The option is read on each construction, and while it is off any payer value
 * passes.
 */
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core;

namespace ralraRex.ActReturn.Client.Validation
{
    class InvalidPayerValidationError : BaseValidationError
    {
        public InvalidPayerValidationError(ActReturnToContractor actReturnToContractor)
        {
            bool isRequired = Utils.GetBool(SysOption.GetValue("ACT_RETURN_PAYER_IS_REQUIRED"));
            if (isRequired && actReturnToContractor.ID_PAYER == 0)
            {
                _message = "Не заполенен плательщик";
            }
        }
    }
}
