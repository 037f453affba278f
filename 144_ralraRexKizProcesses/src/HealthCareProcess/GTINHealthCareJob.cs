/*
 * Chains the health-care steps for one document: send the health-care request, save, run the
 * acceptance load for Applied SGTIN status, save. On error the document is saved.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.MarkingProcesses;
using System.Threading.Tasks;

namespace ralraRex.Kiz.Processes.HealthCareProcess
{
	public class GTINHealthCareJob : GTINJob
	{
		public GTINHealthCareJob(KizDocument doc)
			:
			base(doc)
		{
			AddMain(Kz.Task.Create<GTINRestSendTask>(doc, EKizOperation.SEND_OUTCOME_HEALTHCARE, Kz.Task.Customize<GTINHealthCareFactory>(doc, EKizGo.HEALTH_CARE)));
			AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

			AddMain(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.REGISTER_OUTCOME_ACCEPTATION, Kz.Task.Customize<GTINKizLoadFactory>(doc, new mark_sgtin_status_enum[] { mark_sgtin_status_enum.Applied }, EKizGo.INVOICE_ACCEPT)));
			AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

			AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
		}

		protected override int GetStartPosition(EKizStateOuter stateOuter)
		{
			switch (stateOuter)
			{
				// R4 resumes at position 2 in AddMain order, the acceptance task, skipping the
				// send and its save.
				case EKizStateOuter.R4: return 2;
				default: return base.GetStartPosition(stateOuter);
			}
		}
	}
}
