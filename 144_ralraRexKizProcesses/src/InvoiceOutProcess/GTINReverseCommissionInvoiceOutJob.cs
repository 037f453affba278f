/*
 * Builds the reverse-commission outgoing invoice job as a fixed chain of main tasks. An accept
 * task sends the reverse-commissioned invoice and queries its result. Two two-step sends follow
 * with different EKizGo steps, and a packing query closes the chain, with a repository save after
 * each remote step. A save task is also registered as the error task. GetStartPosition lets a
 * document already in a later outer state resume partway along the chain.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.InvoiceProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;


namespace ralraRex.Kiz.Processes.InvoiceOutProcess
{
    public class GTINReverseCommissionInvoiceOutJob : GTINJob
    {
        public GTINReverseCommissionInvoiceOutJob(KizDocument doc) : base(doc)
        {
            AddMain(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.SEND_REVERSE_COMMISSIONED_INVOICEOUT,
                Kz.Task.Customize<GTINReverseCommissionInvoiceOutNotificationFactory>(doc, EKizOperation.QUERY_REVERSE_COMMISSIONED_INVOICEOUTS, EKizGo._103_QUERY_REVERSE_COMMISSIONED_INVOICEOUT)));

            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));


            AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.SEND_INVOICEOUT,
                Kz.Task.Customize<GTINDirectInvoiceFactory>(doc, EKizGo._22_INFO_DOC)));

            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));

            AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.SEND_INVOICEOUT,
                Kz.Task.Customize<GTINDirectInvoiceFactory>(doc, EKizGo._25_INFO_PROCEED_DOC)));

            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));


            // Passes an empty status array, unlike QueryKizInRegisterJob, which passes one status.
            AddMain(Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.QUERY_PACKINGS,
                Kz.Task.Customize<GTINKizLoadFactory>(doc, new mark_sgtin_status_enum[0], EKizGo._27_INFO_SSCC_FOR_INVOICE)));


            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));


            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));

        }


        /// <summary>
        /// Maps three intermediate outer states to fixed positions 2, 4 and 6 in the main task
        /// list; every other state uses the base mapping.
        /// </summary>
        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            switch (stateOuter)
            {
                case EKizStateOuter.SENDED_REVERSE_COMMISSIONED_INVOICEOUT:
                    return 2;
                case EKizStateOuter.COMISSIONED_INVOICEOUT:
                    return 4;
                case EKizStateOuter.PARTIALLY_COMMISSIONED_INVOICEOUT:
                    return 6;
                default:
                    return base.GetStartPosition(stateOuter);
            }
        }

    }
}
