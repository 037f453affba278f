using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Client.CurrentAccount.Validation
{
  /// <summary>
  /// Предупреждение если длина расчетного счета не равна 20 символам
  /// </summary>
  class AccountLengthValidationWarning : BaseValidationWarning
  {
    /// <inheritdoc />
    public AccountLengthValidationWarning(CURRENT_ACCOUNT account)
    {
      // Any length other than exactly 20 sets the message, so both 19 and 21 characters warn.
      if (account.CURRENT_ACCOUNT_NAME.Length != 20)
      {
        _message = "Значение поля расчетный счет не равно 20 символам";
      }
    }
  }
}
