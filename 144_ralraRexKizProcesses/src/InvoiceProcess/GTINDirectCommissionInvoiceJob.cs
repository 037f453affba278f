/*
 * Defines the step chain for a direct commission invoice. It waits for the B2B_SENT notification,
 * sends the receipt document as READY and then as CONDUCTED, and loads the receipt acceptance,
 * with a repository save after each step. The error chain holds a single repository save.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.InvoiceProcess
{
  public class GTINDirectCommissionInvoiceJob : GTINJob
  {
    public GTINDirectCommissionInvoiceJob(KizDocument doc) : base(doc)
    {
      AddMain(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.B2B_SENT, Kz.Task.Customize<GTINDirectCommissionInvoiceNotificationFactory>(doc, EKizOperation.B2B_SENT, EKizGo.SENT)));
      AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
      AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.RECEIPT_DOCUMENT_CREATE, Kz.Task.Customize<GTINDirectInvoiceFactory>(doc, EKizGo.READY)));
      AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
      AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.RECEIPT_DOCUMENT_CREATE, Kz.Task.Customize<GTINDirectInvoiceFactory>(doc, EKizGo.CONDUCTED)));
      AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
      AddMain(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.B2B_RECEIPT_ACCEPT, Kz.Task.Customize<GTINKizLoadFactory>(doc, new mark_sgtin_status_enum[0], EKizGo.DOCUMENT_CONDUCTED)));
      AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

      AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
    }

    /// <summary>
    /// Values 2, 4 and 6 are the zero-based positions of the READY send, the CONDUCTED send and the
    /// receipt acceptance load in the list above. For example, a SENT document skips the
    /// notification wait and the READY send. Other states fall back to the base rule.
    /// </summary>
    protected override int GetStartPosition(EKizStateOuter stateOuter)
    {
      switch (stateOuter)
      {
          case EKizStateOuter.SENDING:
              return 2;
          case EKizStateOuter.SENT:
              return 4;
          case EKizStateOuter.WAIT_RECEIVE:
              return 6;
          default:
              return base.GetStartPosition(stateOuter);
      }
    }
  }
}
