/*
 * Pages through refusal-by-sender documents and merges the first one of each page into a
 * KizDocument. CreateRequest asks for RequestDocumentCount documents, starting at
 * LoadedDocumentsCounter and filtered by OperationTypeCode. GetResult copies the subject,
 * receiver, date and reason into the document and adds one KizItem for each listed SGTIN and SSCC.
 * CreateEfRequest stores the states and the operation as ints, which the GTINEfApiInfo constructor
 * casts back.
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
    public class GTINRefusalInvoiceOutNotificationFactory :
        GTINNotificationFactory<mark_doc_filter_request, refusal_sender_header>
    {
        public GTINRefusalInvoiceOutNotificationFactory(GTINEfApiInfo info) :
            base(info.Document, (EKizOperation)info.Operation, 100, (EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        public GTINRefusalInvoiceOutNotificationFactory(KizDocument kizDocument, EKizOperation operationType,
            EKizStateOuter currentState, EKizStateOuter targetState) :
            base(kizDocument, operationType, 100, currentState, targetState)
        {
            Document = kizDocument;
        }

        public override KizDocument GetResult(refusal_sender_header resultDocument, KizDocument kizDocument)
        {
            // Only the first refusal is used. When the page holds none, null is returned and the
            // document is not touched.
            var doc1 = resultDocument.refusal_senders.Count > 0 ? resultDocument.refusal_senders[0] : null;

            if (doc1 == null) return null;

            kizDocument.SubjectId = doc1.subject_id;

            // The counterpart recorded here is the receiver, where the receiver-side factory
            // records the shipper.
            kizDocument.ReceiverId = doc1.receiver_id;

            kizDocument.OperationDate = doc1.operation_date.As<DateTime>();

            // The reason is appended after a space. CancelReason X plus reason Y gives "X Y".
            kizDocument.CancelReason = $"{kizDocument.CancelReason} {doc1.reason}";

            // A null SGTIN or SSCC list is skipped. Each code present yields a separate KizItem
            // holding only that code.
            if (doc1.order_details.sgtin != null)
            foreach (var gtin in doc1.order_details.sgtin)
            {
                kizDocument.Add(new KizItem { GTIN_SGTIN = gtin });
            }

            if (doc1.order_details.sscc != null)
            foreach (var sscc in doc1.order_details.sscc)
            {
                kizDocument.Add(new KizItem { SSCC = sscc });
            }

            // Both exits return null. The refusal data is passed on only by changing kizDocument.
            return null;
        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var info = base.CreateEfRequest(kizDocument);

            info.StateFrom = (int)CurrentState;

            info.StateTo = (int)TargetState;

            // The operation is written next to the states because the GTINEfApiInfo constructor
            // needs all three.
            info.Operation = (int)OperationType;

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
