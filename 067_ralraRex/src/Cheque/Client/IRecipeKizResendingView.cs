/*
 * Dialog contract for showing registrator state and reading the chosen resend mode.
 */
namespace ralraRex.Cheque.Client
{
  public interface IRecipeKizResendingView
  {
    void SetDisposalRegistratorState(string description);

    bool IsApi { get; }

    bool Show();
  }
}
