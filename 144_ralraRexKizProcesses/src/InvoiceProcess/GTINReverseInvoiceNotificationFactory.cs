/*
 * Pages through incoming notification documents of the operation type for the receiver, with a
 * start date thirty days before today. It matches their SGTIN and SSCC lists against the
 * document's items. A matched item moves to the target state and is counted once, and the document
 * is complete when the count reaches the item count. The Sgtin cache records each operation code,
 * item code and document id combination already checked, so a notification is scanned only once
 * per item. The lifetime manager is built with this factory.
 */
using System;
using System.Collections.Generic;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.InvoiceProcess
{
    public class GTINReverseInvoiceNotificationFactory : GTINNotificationFactory<mark_doc_filter_request, accept_notification_header>
    {
        public GTINReverseInvoiceNotificationFactory(GTINEfApiInfo info)
            : base(info.Document, (EKizOperation)info.Operation, 100, (EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        public GTINReverseInvoiceNotificationFactory(KizDocument kizDocument, EKizOperation operationType, EKizStateOuter currentState,
            EKizStateOuter targetState)
            : base(kizDocument, operationType, 100, currentState, targetState)
        {
            Document = kizDocument;
        }

        /// <summary>
        /// A null result means the last needed acceptance arrived; it is returned before the error
        /// notes are written. Otherwise every item gets an empty note when it has reached the
        /// target state, or a not-found note when it has not.
        /// </summary>
        public override KizDocument GetResult(accept_notification_header doc, KizDocument kizDoc)
        {
            // A null or empty notification list leaves the document's operation date unchanged.
            if (doc.accept_notifications != null && doc.accept_notifications.Count > 0)
            {
                var accept = doc.accept_notifications[0];
                kizDoc.OperationDate = accept.operation_date;
            }

            foreach (var kizItem in kizDoc.Items)
            {
                // Items already checked against this document id are skipped, so re-reading the
                // same page does not count them again.
                if (!Kz.Cache.Sgtin.GetSgtin(OperationTypeCode, kizItem.GTIN_SGTIN_SSCC, doc.document_id))
                {
                    var result = TryFindItem(doc, kizDoc, kizItem);
                    if (result == null) return null;
                }
            }
            foreach (var kizItem in kizDoc.Items)
            {
                kizItem.ERROR_OUTER_NOTE = kizItem.StateOuter == TargetState
                    ? string.Empty
                    : "Во входящих документах не обнаружено подтверждение КИЗ";
            }

            return kizDoc;
        }

        /// <summary>
        /// Records the combination as checked only when FindItem returns normally. A thrown
        /// exception is rethrown with its stack intact and leaves the combination unrecorded, so a
        /// later pass checks it again.
        /// </summary>
        private KizDocument TryFindItem(accept_notification_header doc, KizDocument kizDoc, KizItem item)
        {
            var complete = true;
            try
            {
                return FindItem(doc, kizDoc, item);
            }
            catch (Exception)
            {
                complete = false;
                throw;
            }
            finally
            {
                if (complete)
                {
                    Kz.Cache.Sgtin.SetSgtin(OperationTypeCode, item.GTIN_SGTIN_SSCC, doc.document_id, true);
                }
            }
        }

        /// <summary>
        /// The first notification whose SGTIN or SSCC list contains the item decides the outcome.
        /// It returns null when that acceptance completes the document, and the document otherwise.
        /// </summary>
        private KizDocument FindItem(accept_notification_header doc, KizDocument kizDoc, KizItem item)
        {
            if (doc.accept_notifications == null)
            {
                return kizDoc;
            }

            foreach (var acceptNotification in doc.accept_notifications)
            {
                if (acceptNotification.order_details == null)
                {
                    continue;
                }

                // Within one notification the SGTIN match is tried before the SSCC match; both
                // lead to the same acceptance.
                if (ExistsDetail(acceptNotification.order_details.sgtin, item.GTIN_SGTIN))
                {
                    return AcceptKiz(kizDoc, item) ? null : kizDoc;
                }

                if (ExistsDetail(acceptNotification.order_details.sscc, item.SSCC))
                {
                    return AcceptKiz(kizDoc, item) ? null : kizDoc;
                }
            }

            return kizDoc;
        }

        /// <summary>
        /// A null list counts as empty, and blank entries are skipped. For example, details ["",
        /// "X"] with item "" gives false, so an item with no code never matches.
        /// </summary>
        private bool ExistsDetail(List<string> details, string itemDetail)
        {
            foreach (var detail in details ?? new List<string>())
            {
                if (!string.IsNullOrWhiteSpace(detail) && detail == itemDetail)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only a code not yet in the target state increments the counter, so a code accepted twice
        /// counts once toward completion.
        /// </summary>
        private bool AcceptKiz(KizDocument kizDoc, KizItem kizItem)
        {
            if (kizItem.StateOuter != TargetState)
            {
                kizItem.StateOuter = TargetState;
                AcceptedCounter++;
            }
            // Recomputed on every call. Example: with three items, the third distinct acceptance
            // makes the counter 3, which is at least 3, so IsCompleted becomes true.
            IsCompleted = AcceptedCounter >= kizDoc.Items.Length;
            return IsCompleted;
        }

        /// <summary>
        /// The paging comes from the base counters: count is the page size, and start_from is the
        /// number of documents already loaded. The date window starts at local midnight thirty days
        /// back.
        /// </summary>
        public override mark_doc_filter_request CreateRequest(KizDocument kizDocument)
        {
            return new mark_doc_filter_request
            {
                count = RequestDocumentCount,
                start_from = LoadedDocumentsCounter,
                filter = new mark_doc_filter
                {
                    doc_type = OperationTypeCode,
                    receiver_id = kizDocument.ReceiverId,
                    start_date = DateTime.Now.Date.AddDays(-30)
                }
            };
        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var efInfo = base.CreateEfRequest(kizDocument);
            efInfo.StateFrom = (int)CurrentState;
            efInfo.StateTo = (int)TargetState;
            efInfo.Operation = (int)OperationType;
            return efInfo;
        }

        public override GTINLifeTimeManager GetLifeTimeManager()
        {
            return new GTINAcceptLifeTimeManager(this);
        }

        public override GTINFault CreateFault()
        {
            return new GTINAcceptFault();
        }

        public override IGTINService GetService()
        {
            return new GTINAcceptFromCacheService();
        }

        /// <summary>
        /// Narrows the incoming documents to this operation type, the document's shipper and its
        /// document date.
        /// </summary>
        public override IDocExFilter CreateFilter(KizDocument doc)
        {
            return new ExtendedDocExFilter(OperationTypeCode, doc.ShipperId, doc.DocDate);
        }
    }
}
