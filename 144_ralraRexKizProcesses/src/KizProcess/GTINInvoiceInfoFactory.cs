/*
 * Looks up a move-order notification for a document and copies its header and order lines onto the
 * local KizDocument. CreateRequest asks for one page of documents of the operation's type.
 * GetResult checks the first notification against the document's number and date and, on a match,
 * fills the header and appends one item per order detail. CreateEfRequest stores the states and
 * operation as integers, which the GTINEfApiInfo constructor casts back to enums. ApplyEfResponse
 * copies a result from that path back onto the request document and rolls back items that carry an
 * error note.
 */
using System;
using System.Collections.Generic;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Caches;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

using KizDocument = ralraRex.Kiz.Extensions.Markings.KizDocument;

namespace ralraRex.Kiz.Processes.KizProcess
{
    public class GTINInvoiceInfoFactory : GTINNotificationFactory<mark_doc_filter_request, move_order_notification_header>
    {
        /// <summary>
        /// The page size passed to the base is 100, the same as in the other constructor.
        /// </summary>
        public GTINInvoiceInfoFactory(GTINEfApiInfo info)
            : base(info.Document, (EKizOperation)info.Operation, 100, (EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        public GTINInvoiceInfoFactory(KizDocument kizDocument, EKizOperation operationType, EKizStateOuter currentState, EKizStateOuter targetState)
            : base(kizDocument, operationType, 100, currentState, targetState)
        {
            Document = kizDocument;
        }

        public override KizDocument GetResult(move_order_notification_header doc, KizDocument kizDoc)
        {
            // The not-found error is written before any check, so it stays on every miss;
            // EraseErrors runs only after a match.
            kizDoc.WriteError(-2, $"Не найден документ [{kizDoc.DocNum}]", CurrentState);
            var notification = doc.move_order_notifications != null && doc.move_order_notifications.Count > 0 ? doc.move_order_notifications[0] : null;
            // Only the first notification is compared. A null or empty list, or a different
            // doc_num or doc_date, returns the document with the error still on it.
            if (notification == null || notification.doc_num != kizDoc.DocNum || notification.doc_date != kizDoc.DocDateOut) return kizDoc;
            kizDoc.EraseErrors(TargetState);
            kizDoc.DocumentOutId = doc.document_id;
            kizDoc.KizOperationCode = notification.action_id;
            kizDoc.OperationDate = notification.operation_date.As<DateTime>();
            kizDoc.TurnoverType = notification.turnover_type;
            kizDoc.Source = notification.source;

            kizDoc.ReceiveType = 0;
            kizDoc.ContractType = notification.contract_type;
            kizDoc.ContractNum = notification.contract_num;
            kizDoc.DocNum = notification.doc_num;
            kizDoc.DocDateOut = notification.doc_date;
            kizDoc.SubjectId = notification.subject_id;
            kizDoc.ReceiverId = notification.receiver_id;

            // New items take the document and item ids of the existing first item; with no items
            // both stay Guid.Empty.
            var idItem = Guid.Empty;
            var idDocument = Guid.Empty;
            if(kizDoc.Items.Length > 0)
            {
                var first = kizDoc.Items[0];
                idDocument = first.ID_DOCUMENT;
                idItem = first.ID_DOCUMENT_ITEM;
            }
            var details = GetOrderDetails(doc);
            foreach (var order in details)
            {
                // A detail with a non-blank SSCC becomes a box item, and its sgtin is not added as
                // well. Otherwise a non-blank sgtin becomes a unit item. Details with neither are
                // skipped.
                if (order.sscc_detail != null && !string.IsNullOrWhiteSpace(order.sscc_detail.sscc))
                {
                    kizDoc.Add(new KizItem { SSCC = order.sscc_detail.sscc, ID_DOCUMENT = idDocument, ID_DOCUMENT_ITEM = idItem, COST = order.cost, VAT_VALUE = order.vat_value });
                    continue;
                }
                if (!string.IsNullOrWhiteSpace(order.sgtin))
                {
                    kizDoc.Add(new KizItem { GTIN_SGTIN = order.sgtin, ID_DOCUMENT = idDocument, ID_DOCUMENT_ITEM = idItem, COST = order.cost, VAT_VALUE = order.vat_value });
                }
            }
            // A match ends with IsCompleted set and a null result, while a miss returns the
            // document itself.
            IsCompleted = true;
            return null;
        }

        /// <summary>
        /// Flattens the order details of every notification, skipping null notifications, null
        /// detail lists and null details. GetResult calls it only after finding
        /// move_order_notifications non-empty.
        /// </summary>
        private IEnumerable<move_order_notification_union> GetOrderDetails(move_order_notification_header doc)
        {
            foreach (var moveOrderNotification in doc.move_order_notifications)
            {
                if (moveOrderNotification == null || moveOrderNotification.order_details == null)continue;
                foreach (var orderDetail in moveOrderNotification.order_details)
                {
                    if (orderDetail != null)
                    {
                        yield return orderDetail;
                    }
                }
            }
        }

        public override mark_doc_filter_request CreateRequest(KizDocument kizDocument)
        {
            // Paging: count is RequestDocumentCount and start_from is LoadedDocumentsCounter, so
            // each call continues after the documents already loaded.
            var result = new mark_doc_filter_request {count = RequestDocumentCount, start_from = LoadedDocumentsCounter, filter = new mark_doc_filter()};
            result.filter.doc_type = OperationTypeCode;
            return result;
        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var result = base.CreateEfRequest(kizDocument);
            result.StateFrom = (int)CurrentState;
            result.StateTo = (int)TargetState;
            result.Operation = (int)OperationType;
            return result;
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
            return new GTINInfoFromCacheService();
        }

        public override void ApplyEfResponse(KizDocument requestDoc, GTINEfApiInfo responseInfo)
        {
            requestDoc.OperationId = responseInfo.Document.OperationId;
            requestDoc.DocumentOutId = responseInfo.Document.DocumentOutId;
            requestDoc.OperationDate = responseInfo.Document.OperationDate;
            // The request's items are replaced by the response's items, not merged.
            requestDoc.Items = responseInfo.Document.Items;
            foreach (var item in requestDoc.Items)
            {
                // An item keeps its own note if it has one; otherwise it takes ErrorFriendly, else
                // Error. Any item left with a note goes back to the response's StateFrom.
                item.ERROR_OUTER_NOTE = !string.IsNullOrWhiteSpace(item.ERROR_OUTER_NOTE) ? item.ERROR_OUTER_NOTE : !string.IsNullOrWhiteSpace(responseInfo.ErrorFriendly) ? responseInfo.ErrorFriendly : responseInfo.Error;
                if (!string.IsNullOrWhiteSpace(item.ERROR_OUTER_NOTE))
                {
                    item.StateOuter = (EKizStateOuter)responseInfo.StateFrom;
                }
            }
        }
    }
}
