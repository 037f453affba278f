using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Client.CurrentAccount.Validation
{
  /// <summary>
  /// Ошибка валидации, если расчетный счет не задан.
  /// </summary>
  class AccountEmptyValidationError : BaseValidationError
  {
    /// <inheritdoc />
    public AccountEmptyValidationError(CURRENT_ACCOUNT account)
    {
      // A null or empty account name sets the message. Any other value leaves no message.
      if (string.IsNullOrEmpty(account.CURRENT_ACCOUNT_NAME))
      {
        _message = "Не задан расчетный счет";
      }
    }
  }
}
