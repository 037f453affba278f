/*
 * Pages through refusal-by-receiver documents and folds the first one of a page into a
 * KizDocument. CreateRequest asks for RequestDocumentCount documents, starting at
 * LoadedDocumentsCounter and filtered by OperationTypeCode. GetResult copies the subject, shipper,
 * date and reason into the document and adds one KizItem for each listed SGTIN and SSCC.
 * CreateEfRequest saves the states and the operation as ints, and the GTINEfApiInfo constructor
 * casts them back.
 */
using System;

using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.CancelProcesses
{
    public class GTINRefusalInvoiceNotificationFactory :
        GTINNotificationFactory<mark_doc_filter_request, refusal_receiver_header>
    {
        public GTINRefusalInvoiceNotificationFactory(GTINEfApiInfo info) : 
            base(info.Document, (EKizOperation) info.Operation, 100, (EKizStateOuter) info.StateFrom, (EKizStateOuter) info.StateTo)
        {
            Document = info.Document;
        }

        public GTINRefusalInvoiceNotificationFactory(KizDocument kizDocument, EKizOperation operationType,
            EKizStateOuter currentState, EKizStateOuter targetState) : 
            base(kizDocument, operationType, 100, currentState, targetState)
        {
            Document = kizDocument;
        }

        public override KizDocument GetResult(refusal_receiver_header resultDocument, KizDocument kizDocument)
        {
            // Only the first refusal of a page is read. An empty list gives null and leaves
            // kizDocument unchanged.
            var doc1 = resultDocument.refusal_receivers.Count > 0 ? resultDocument.refusal_receivers[0] : null;

            if (doc1 == null) return null;

            kizDocument.SubjectId = doc1.subject_id;

            kizDocument.ShipperId = doc1.shipper_id;

            kizDocument.OperationDate = doc1.operation_date.As<DateTime>();

            // The new reason is appended after a space. A document whose CancelReason holds X and
            // a refusal with reason Y end up with "X Y".
            kizDocument.CancelReason = $"{kizDocument.CancelReason} {doc1.reason}";

            // Either code list may be null and is then skipped.
            if (doc1.order_details.sgtin != null)
            foreach (var gtin in doc1.order_details.sgtin)
            {
                // Each SGTIN becomes its own KizItem, and each SSCC below becomes a separate item
                // too, so no item carries both codes.
                kizDocument.Add(new KizItem {GTIN_SGTIN = gtin});
            }

            if (doc1.order_details.sscc != null)
            foreach (var sscc in doc1.order_details.sscc)
            {
                kizDocument.Add(new KizItem {SSCC = sscc});
            }

            // Both exits return null, so the refusal data reaches callers only through the changed
            // kizDocument.
            return null;
        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var info = base.CreateEfRequest(kizDocument);

            info.StateFrom = (int) CurrentState;

            info.StateTo = (int) TargetState;

            // Operation is saved as well as the states because the GTINEfApiInfo constructor reads
            // all three.
            info.Operation = (int) OperationType;

            return info;
        }

        public override mark_doc_filter_request CreateRequest(KizDocument kizDocument)
        {
            var result = new mark_doc_filter_request
            {
                count = RequestDocumentCount, 
                start_from = LoadedDocumentsCounter, 
                filter = new mark_doc_filter()
            };

            result.filter.doc_type = OperationTypeCode;

            return result;
        }

        public override GTINLifeTimeManager GetLifeTimeManager()
        {
            return new GTINOneTimeLifeTimeManager();
        }

        public override GTINFault CreateFault()
        {
            return new GTINAcceptFault();
        }

        public override IGTINService GetService()
        {
            return new GTINAcceptFromCacheService();
        }
    }
}
