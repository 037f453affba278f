/*
 * Validation warning whose message is set only when the correspondent account is non-empty and not
 * exactly 20 characters long; for example, 19 characters warns, while 0 or 20 do not.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Client.CurrentAccount.Validation
{
  class CorrAccountLengthValidationWarning : BaseValidationWarning
  {
    public CorrAccountLengthValidationWarning(CURRENT_ACCOUNT account)
    {
      if (account.CORR_ACCOUNT.Length > 0 && account.CORR_ACCOUNT.Length != 20)
      {
        _message = "Значение поля кор. счет не равно 20 символам";
      }
    }
  }
}
