/*
 * Chains the outgoing direct-commission invoice steps for one document, each followed by a save.
 * The steps are a two-step send for INVOICE_REQUEST, another for INVOICE_CANCEL, an acceptance
 * load with no status filter, and an acceptance notification. On error the document is saved, a
 * rejection notification is sent, and it is saved again.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.MarkingProcesses;
using System.Threading.Tasks;

namespace ralraRex.Kiz.Processes.InvoiceOutProcess
{
	public class GTINDirectCommissionInvoiceOutJob : GTINJob
	{
		public GTINDirectCommissionInvoiceOutJob(KizDocument doc)
			:
			base(doc)
		{
			AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.SEND_OUTCOME_FROMAGENT, Kz.Task.Customize<GTINDirectCommissionInvoiceOutFactory>(doc, EKizGo.INVOICE_REQUEST)));
			AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
			AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.SEND_OUTCOME_FROMAGENT, Kz.Task.Customize<GTINDirectCommissionInvoiceOutFactory>(doc, EKizGo.INVOICE_CANCEL)));
			AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

			AddMain(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.REGISTER_OUTCOME_ACCEPTATION, Kz.Task.Customize<GTINKizLoadFactory>(doc, new mark_sgtin_status_enum[0], EKizGo.INVOICE_WAITING)));
			AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

			AddMain(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.ACCEPT_INCOME_FROMTHIRDPARTY, Kz.Task.Customize<GTINDirectInvoiceOutNotificationFactory>(doc, EKizOperation.ACCEPT_INCOME_FROMTHIRDPARTY, EKizGo.INVOICE_ACCEPT)));
			AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

			AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
			AddError(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.REJECT_INCOME_FROMTHIRDPARTY, Kz.Task.Customize<GTINInvoiceOutErrorNotificationFactory>(doc, EKizOperation.REJECT_INCOME_FROMTHIRDPARTY, EKizGo.INVOICE_ACCEPT)));
			AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
		}

		protected override int GetStartPosition(EKizStateOuter stateOuter)
		{
			switch (stateOuter)
			{
				// Resume points in AddMain order: R1 at 2 (the INVOICE_CANCEL send), R3 at 4 (the
				// acceptance load) and R4 at 6 (the notification). Each skips the earlier steps
				// and their saves.
				case EKizStateOuter.R1: return 2;
				case EKizStateOuter.R3: return 4;
				case EKizStateOuter.R4: return 6;
				default: return base.GetStartPosition(stateOuter);
			}
		}
	}
}
