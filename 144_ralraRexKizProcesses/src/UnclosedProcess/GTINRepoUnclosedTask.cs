/*
 * Loads unclosed documents and their items from USP_KIZ_UNCLOSED_LOAD, optionally limited to one
 * document id, and groups each item under its parent document. Documents can also be filtered by
 * type name. For each document that has items, GetJob picks a job from the document type, and the
 * job runs with the first item's StateOuter. Documents are handled one after another, and an
 * exception from one is traced without stopping the rest. OnExecute drives StartExecute through
 * GTINAsync.Wait, and every constructor gives the base a GTINUnclosedLifeTimeManager.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.Processes.CancelProcesses;
using ralraRex.Kiz.Processes.DestructionProcess;
using ralraRex.Kiz.Processes.HealthCareProcess;
using ralraRex.Kiz.Processes.InvoiceOutProcess;
using ralraRex.Kiz.Processes.InvoiceProcess;
using ralraRex.Kiz.Processes.KizProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;
using ralraRex.Kiz.Processes.MovingProcess;
using ralraRex.Kiz.Processes.RecipeProcess;
using ralraRex.Kiz.Processes.RetailProcess;
using ralraRex.Kiz.Processes.ActReturn;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace ralraRex.Kiz.Processes.UnclosedProcess
{
    public class GTINRepoUnclosedTask : GTINTask
    {
        /// <summary>
        /// Null or empty means no type filter; otherwise it is compared case-insensitively with
        /// each document's DocumentTypeName.
        /// </summary>
        private readonly string documentType;

        private readonly Guid? _documentId;

        List<Task> childTasks = new List<Task>();

        public GTINRepoUnclosedTask(Guid documentId)
            : base(null, new GTINUnclosedLifeTimeManager())
        {
            _documentId = documentId;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so _documentId stays null and only the type
        /// filter applies.
        /// </summary>
        public GTINRepoUnclosedTask(string docType) : this()
        {
            this.documentType = docType;
        }

        public GTINRepoUnclosedTask() : base(null, new GTINUnclosedLifeTimeManager())
        {
            _documentId = null;
        }

        /// <summary>
        /// Blocks until every task in childTasks ends, then empties the list. If a task faulted,
        /// Task.WaitAll throws AggregateException before Clear runs.
        /// </summary>
        public void Wait()
        {
            Task.WaitAll(childTasks.ToArray());

            childTasks.Clear();
        }

        protected override void OnExecute()
        {
            GTINAsync.Wait(Kz.Async,
            StartExecute,
            false
            );
        }

        private async Task StartExecute()
        {

            {

                // Each returned row carries an Entity that is either a KizDocument or a KizItem,
                // plus Id and ParentId strings used for grouping.
                var dataset = await Kz.AsyncDB.SP("USP_KIZ_UNCLOSED_LOAD")
                            .Param("@ID_DOCUMENT", _documentId, SqlDbType.UniqueIdentifier)
                            .ReturnTypes(typeof(KizDocument), typeof(KizItem))
                            .Execute();

                var dict = new Dictionary<string, KizDocument>();

                // Document rows are keyed by Id; a blank or already-present Id yields null in
                // place of a key, so the first row with that Id wins. An item row joins the
                // document whose Id equals its ParentId only if that document is already in dict.
                // An item listed before its document finds no key, so the row order from the
                // procedure matters.
                foreach (var row in dataset)
                {
                        (row.Entity as KizDocument)
                        .With(x => row.Id
                            .With(y => String.IsNullOrWhiteSpace(y) || dict.ContainsKey(y) ? null : y)
                            .With(y => dict.Add(y, x)));

                        (row.Entity as KizItem)
                        .With(x => row.ParentId
                            .With(y => String.IsNullOrWhiteSpace(y) || !dict.ContainsKey(y) ? null : y)
                            .With(y => dict[y].Add(x)));
                }

                foreach (var doc in dict.Values)
                {
                    if (!String.IsNullOrEmpty(this.documentType) && !doc.DocumentTypeName.Equals(this.documentType, StringComparison.InvariantCultureIgnoreCase))
                        continue;

                    try
                    {
                        // A document with zero items yields null before GetJob, which also keeps
                        // Items[0] in range. For a document with items [a, b], the job runs with
                        // a.StateOuter.
                        var task = doc.With(x => x.Items)
                            .With(x => x.Length <= 0 ? null : doc)
                            .With(GetJob)
                            .With(x => x.Run(doc.Items[0].StateOuter));

                        // Each job is awaited before the next document starts, so jobs never
                        // overlap within one run.
                        if (task != null)
                            await task;
                    }
                    catch (ApplicationException ex)
                    {
                        GTINUtils.Trace(Kz.Log, ex.Message);
                    }
                    catch (Exception ex)
                    {

                        GTINUtils.Trace(Kz.Log, ex.ToString());

                    }
                }


            }

        }



        /// <summary>
        /// Maps the document type to the job that handles it; a type with no case returns null, so
        /// StartExecute skips that document.
        /// </summary>
        private static GTINJob GetJob(KizDocument doc)
        {

            switch (doc.DocumentType)
            {

                default: return null;

                case EKizDocument.InvoiceOut:

                    return new GTINDirectInvoiceOutJob(doc);

                case EKizDocument.ReverseInvoiceOut:

                    return new GTINReverseInvoiceOutJob(doc);

                case EKizDocument.UnregisteredOut:

                    return new GTINUnregisteredInvoiceOutJob(doc);

                case EKizDocument.InvoiceOutRefusal:

                    return new GTINRefusalInvoiceOutJob(doc);


                case EKizDocument.Invoice:
                    return new GTINDirectInvoiceJob(doc);


                case EKizDocument.ReverseInvoice:
                    return new GTINReverseInvoiceJob(doc);


                case EKizDocument.Unregistered:
                    return new GTINUnregisteredInvoiceJob(doc);


                case EKizDocument.InvoiceIncomingRefusal:
                    return new GTINRefusalInvoiceJob(doc);



                case EKizDocument.ShiftInvoice:
                    return new GTINMovingJob(doc);

                case EKizDocument.ShiftInvoiceRefusal:

                    return new GTINRefusalMovingJob(doc);

                case EKizDocument.Recipe:

                    return new GTINRecipeJob(doc);

                case EKizDocument.Retail:

                    return new GTINRetailJob(doc);

                case EKizDocument.DestructionTicketSend:

                    return new GTINMoveDestructionJob(doc);

                case EKizDocument.DestructionTicket:

                    return new GTINDestructionJob(doc);

                case EKizDocument.DestructionTicketCancellation:


                    return new GTINRecallDestructionJob(doc);

                case EKizDocument.ForceWithdrawal:

                    return new GTINWithdrawalJob(doc);

                case EKizDocument.ForceEnter:

                    return new GTINEnterJob(doc);


                case EKizDocument.InvoiceEGAIS:


                    return new GTINHealthCareJob(doc);

                case EKizDocument.PackingList:

                    return new GTINPackingInfoJob(doc);
                case EKizDocument.PackingListUnpacking:

                    return new GTINUnpackingJob(doc);

                case EKizDocument.ActReturn:

                    return new GTINActReturnJob(doc);

                case EKizDocument.HaltProductInformation:

                    return new GTINInvoiceInfoJob(doc);

                case EKizDocument.InvoiceCommission:

                    return new GTINDirectCommissionInvoiceJob(doc);

                case EKizDocument.ReverseInvoiceCommission:

                    return new GTINReverseCommissionInvoiceJob(doc);


                case EKizDocument.InvoiceOutCommission:

                    return new GTINDirectCommissionInvoiceOutJob(doc);

                case EKizDocument.ReverseInvoiceOutCommission:

                    return new GTINReverseCommissionInvoiceOutJob(doc);

                case EKizDocument.InvoiceLgota:

                    return new GTINDirectLgotaInvoiceJob(doc);

                case EKizDocument.InvoiceOutLgota:

                    return new GTINDirectLgotaInvoiceOutJob(doc);

                case EKizDocument.ShiftInvoiceLgota:

                    return new GTINMovingLgotaJob(doc);

                case EKizDocument.PostingInvoice:
                    return new GTINPostingInvoiceJob(doc);

                case EKizDocument.PlaningInvoiceOut:
                    return new GTINPlanInvoiceOutJob(doc);

                case EKizDocument.Halt:
                    return new GTINHaltJob(doc);

                case EKizDocument.ForceWithdrawalWithoutKkt:
                    return new GTINWithdrawalWithoutKktJob(doc);
                case EKizDocument.QueryKizInRegister:
                    return new QueryKizInRegisterJob(doc);

                case EKizDocument.LpInCirculationInformation:
                    return new GTINLpInCirculationInfoJob(doc);

            }

        }

    }


}
