/*
 * Builds the task chain for the plan invoice-out job. It first loads the plan notification and
 * hands the result to a dedicated repository task. Next come two reversal sends for the B2-to-B5
 * and B3-to-B5 transitions, each followed by a save. The error chain is a single save.
 * GetStartPosition resumes a stored document at one of the reversal stages.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.InvoiceOutProcess
{
    public class GTINPlanInvoiceOutJob : GTINJob
    {
        public GTINPlanInvoiceOutJob(KizDocument doc)
            : base(doc)
        {
            // Этап 1: регистрация исходящей фактуры 
			AddMain(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.InvoiceOutPlan,
                Kz.Task.Customize<GTINPlanInvoiceOutFactory>(
					doc, EKizOperation.InvoiceOutPlan, EKizGo.PlanInvoiceOutB0Query)));
            // This stage is persisted by GTINPlanInvoiceOutRepoTask rather than the plain
            // GTINRepoSaveTask used after the later stages.
            AddMain(Kz.Task.Create<GTINPlanInvoiceOutRepoTask>(doc));
           
			// Этап 2: отмена выбытия между юр лицами, если выбыло больше, чем зарегистрировано
			AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc,
				EKizOperation.PlanInvoiceOutReversing,
				Kz.Task.Customize<GTINReverseInvoiceOutFactory>(doc, 
					EKizGo.InvoiceOutB2toB5)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
			
			// Этап 3: Приемка отмены и изменение статуса в Кассе
			AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc,
				EKizOperation.PlanInvoiceOutReversing,
				Kz.Task.Customize<GTINReverseInvoiceOutFactory>(doc, 
					EKizGo.InvoiceOutB3toB5)));
			AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

			// Заливка ошибок
			AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
        }

        /// <summary>
        /// Example: InvoiceOutB3toB5Load resumes at position 4, the second reversal send; other
        /// states use the base mapping.
        /// </summary>
        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            switch (stateOuter)
            {
                case EKizStateOuter.InvoiceOutB2toB5InvoiceOut:
                    return 2;
                case EKizStateOuter.InvoiceOutB3toB5Load:
                    return 4;
                default:
                    return base.GetStartPosition(stateOuter);
            }
        }
    }
}
