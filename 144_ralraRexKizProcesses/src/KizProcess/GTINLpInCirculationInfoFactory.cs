/*
 * Looks up a medicine's circulation decision by GTIN through the filter endpoint. CreateRequest
 * asks for one record filtered by the first item's GTIN. GetResult writes the first returned
 * entry's GTIN and date onto that item or records an error. ApplyEfResponse copies the reply's
 * document fields and items onto the request document and fills each item's outer error note.
 */
using System;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;


namespace ralraRex.Kiz.Processes.KizProcess
{
    public class GTINLpInCirculationInfoFactory :
        GTINNotificationFactory<lp_in_circulation_decisions_request, lp_in_circulation_decisions_response>
    {

        public GTINLpInCirculationInfoFactory(GTINEfApiInfo info) :
            base(info.Document, (EKizOperation) info.Operation, 1, (EKizStateOuter) info.StateFrom,
                (EKizStateOuter) info.StateTo)
        {
        }

        public GTINLpInCirculationInfoFactory(KizDocument kizDocument, EKizOperation operationType,
            EKizStateOuter currentState, EKizStateOuter targetState) : base(kizDocument, operationType, 1, currentState,
            targetState)
        {
        }

        public override KizDocument GetResult(lp_in_circulation_decisions_response resultDocument,
            KizDocument kizDocument)
        {
            // Ensures Items[0] exists for the writes below; the placeholder GTIN is a GUID's 32
            // hex digits with dashes removed, minus the first 14, so 18 characters.
            if (kizDocument.Items.Length == 0)
            {
                kizDocument.Add(new KizItem {GTIN = Guid.NewGuid().ToString().Replace("-", "").Substring(14)});
            }



            // Clears errors recorded for the current state before a fresh result or error is
            // written.
            kizDocument.EraseErrors(CurrentState);

            var entity = resultDocument.entries.Length > 0 ? resultDocument.entries[0] : null;

            // A missing entry is written as error code -2 on the first item with its GTIN in the
            // message, and the document is returned without the GTIN or date being changed.
            if (entity == null)
            {
                kizDocument.Items[0].WriteError(-2, $"Не найден медикамент [{kizDocument.Items[0].GTIN}]", CurrentState);

                return kizDocument;
            }


            kizDocument.Items[0].GTIN = entity.gtin;
            kizDocument.Items[0].DOC_DATE = entity.op_exec_date;


            return kizDocument;
        }

        public override lp_in_circulation_decisions_request CreateRequest(KizDocument kizDocument)
        {
            // Yields null when the document is null, has no items, or the first item's GTIN is
            // blank; no request is built then.
            string gtin = kizDocument != null && kizDocument.Items.Length > 0 && !string.IsNullOrWhiteSpace(kizDocument.Items[0].GTIN)
                    ? kizDocument.Items[0].GTIN : null;
            if (gtin != null)
            {
                // Only one record is requested, matching GetResult, which reads just the first
                // entry.
                return new lp_in_circulation_decisions_request
                {
                    count = 1,
                    start_from = 0,
                    filter = new lp_in_circulation_decisions_filter
                    {
                        gtin = gtin
                    }
                };
            }

            return null;
        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var req = base.CreateEfRequest(kizDocument);
            req.StateFrom = (int)CurrentState;
            req.StateTo = (int)TargetState;
            req.Operation = (int)OperationType;
            return req;
        }

        public override string Url => "/reestr/lp-in-circulation-decisions/filter";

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

        public override void ApplyEfResponse(KizDocument requestDoc, GTINEfApiInfo responseInfo)
        {
            // Does not call the base method; it replaces the request document's ids, date and item
            // array with those from the response document.
            requestDoc.OperationId = responseInfo.Document.OperationId;
            requestDoc.DocumentOutId = responseInfo.Document.DocumentOutId;
            requestDoc.OperationDate = responseInfo.Document.OperationDate;
            requestDoc.Items = responseInfo.Document.Items;

            foreach (var i in requestDoc.Items)
            {
                // Keeps an item's own note, else takes the friendly error, else the raw error; a
                // blank note with ErrorFriendly empty and Error set takes Error.
                i.ERROR_OUTER_NOTE = !string.IsNullOrWhiteSpace(i.ERROR_OUTER_NOTE) ? i.ERROR_OUTER_NOTE : !string.IsNullOrWhiteSpace(responseInfo.ErrorFriendly) ? responseInfo.ErrorFriendly : responseInfo.Error;
                if (!string.IsNullOrWhiteSpace(i.ERROR_OUTER_NOTE))
                {
                    // Any item left with a note is put back to the state the request started from.
                    i.StateOuter = (EKizStateOuter) responseInfo.StateFrom;

                }
            }
        }

    }
}
