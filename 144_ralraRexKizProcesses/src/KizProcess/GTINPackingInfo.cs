/*
 * Reads the serial numbers packed under one SSCC from a registry endpoint and attaches them to a
 * KizDocument, and defines a job that chains query, save and packing steps for such documents.
 * GTINPackingInfoFactory requests pages from /reestr/sscc/{DocNum}/sgtins, using
 * LoadedDocumentsCounter as the offset, and turns each returned entry into a KizItem in the target
 * state. A response carrying both an error code and a description ends the loading and stores that
 * error on the document. Its states and operation travel as integers in GTINEfApiInfo and are cast
 * back by the first constructor.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.KizProcess
{
    public class GTINPackingInfoFactory : GTINNotificationFactory<mark_sgtin_request, mark_sgtin_response>
    {
        /// <summary>
        /// Rebuilds the factory from a stored GTINEfApiInfo by casting back the integer fields that
        /// CreateEfRequest writes, so the two methods must stay in step.
        /// </summary>
        public GTINPackingInfoFactory(GTINEfApiInfo info) : base(info.Document, (EKizOperation)info.Operation, 100, (EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        public GTINPackingInfoFactory(KizDocument kizDocument, EKizStateOuter currentState, EKizStateOuter targetState) : base(kizDocument, kizDocument.KizOperation, 100, currentState, targetState)
        {
            Document = kizDocument;
        }

        public override KizDocument GetResult(mark_sgtin_response resultDocument, KizDocument kizDocument)
        {
            var submit = resultDocument as mark_sgtin_response;

            // Reports how many entries this page returned, or zero when the response has none.
            SetTotalLoadedDocuments(submit.entries != null ? submit.entries.Length : 0);

            // An error is taken only when a code and a non-blank description are both present;
            // loading then stops, and the error is stored on Document rather than on the passed
            // kizDocument.
            if (submit != null && submit.error_code != null && !string.IsNullOrWhiteSpace(submit.error_desc))
            {
                IsLoaded = true;
                IsCompleted = IsLoaded;
                Document.ErrorOuter = submit.error_code.Value;
                Document.ErrorOuterNote = submit.error_desc;
                return kizDocument;
            }

            if (submit.entries != null && submit.entries.Length > 0)
            {
                // Errors recorded for TargetState are cleared only when the page actually has
                // entries.
                kizDocument.EraseErrors(TargetState);

                foreach (var item in submit.entries)
                {
                    var knitem = new KizItem();
                    knitem.GTIN_SGTIN = item.sgtin;
                    // Each item records the SSCC it was read from, which is the same document
                    // number used in Url.
                    knitem.SSCC = this.Document.DocNum;
                    knitem.StateOuter = TargetState;
                    kizDocument.Add(knitem);
                }
            }

            // IsCompleted follows IsLoaded, and this method sets IsLoaded only on the error path.
            IsCompleted = IsLoaded;

            return kizDocument;
        }

        public override mark_sgtin_request CreateRequest(KizDocument kizDocument)
        {
            // Returning null once loading is flagged ends the paging.
            if (IsLoaded)
            {
                return null;
            }
            var request = new mark_sgtin_request()
            {
                count = RequestDocumentCount,
                start_from = LoadedDocumentsCounter,
            };
            return request;
        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var result = base.CreateEfRequest(kizDocument);
            result.StateFrom = (int)CurrentState;
            result.StateTo = (int)TargetState;
            result.Operation = (int)OperationType;
            return result;
        }

        public override string Url
        {
            get
            {
                return string.Format("/reestr/sscc/{0}/sgtins", Document.DocNum);
            }
        }

        public override GTINLifeTimeManager GetLifeTimeManager()
        {
            return new GTINAcceptLifeTimeManager(this);
        }

        public override GTINFault CreateFault()
        {
            return new GTINLoadKizFault();
        }

        public override IGTINService GetService()
        {
            return new GTINLoadService();
        }
    }

    /// <summary>
    /// Работа с СИ вывода/агрегирования 1г
    /// 1. Анализ состояния СИ
    /// </summary>
    public class GTINPackingInfoJob : GTINJob
    {
        public GTINPackingInfoJob(KizDocument doc) : base(doc)
        {
            // Main tasks run in the order added: a query with step 5, a save, a second query with
            // step 27, the packing step and a final save; the error branch only saves.
            AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.f210, Kz.Task.Customize<GTINQueryKizFactory>(EKizGo._5_Запрос_информации_о_КИЗ)));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
            AddMain(Kz.Task.Create<GTINRestSend2StepsTask>(doc, EKizOperation.f210, Kz.Task.Customize<GTINQueryKizFactory>(EKizGo._27_GtinPackingInfoJob)));
            AddMain(Kz.Task.Create<GTINRepoPackingInfoTask>(doc));
            AddMain(Kz.Task.Create<GTINRepoSaveTask>(doc));
            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc));
        }

        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            switch (stateOuter)
            {
                // A document already in Состав_СИ_получен resumes at position 2 and skips the
                // tasks before it; other states use the base rule.
                case EKizStateOuter.Состав_СИ_получен:
                    return 2;
                default:
                    return base.GetStartPosition(stateOuter);
            }
        }
    }
}
