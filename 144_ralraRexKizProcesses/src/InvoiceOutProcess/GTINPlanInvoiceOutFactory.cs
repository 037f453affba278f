/*
 * Loads the invoice-out plan notification for a document and copies its header and items into the
 * KizDocument. CreateRequest builds a paged filter request with a page size of 100, an offset of
 * LoadedDocumentsCounter and a doc_type of OperationTypeCode. GetResult checks the first
 * notification against the document's number and out date. On a match it clears errors, copies the
 * header fields, appends one KizItem per SSCC or SGTIN detail and sets IsCompleted.
 * ApplyEfResponse copies a stored response back into the requesting document and spreads the
 * response error onto its items.
 */
using System;
using System.Collections.Generic;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.InvoiceOutProcess
{
    public class GTINPlanInvoiceOutFactory
        : GTINNotificationFactory
        <mark_doc_filter_request, receive_order_notification_header>
    {
        /// <summary>
        /// Rebuilds a factory from stored info, including the Operation written by CreateEfRequest;
        /// the page size is always 100.
        /// </summary>
        public GTINPlanInvoiceOutFactory(GTINEfApiInfo info)
		: base(info.Document, (EKizOperation) info.Operation, 100, (EKizStateOuter) info.StateFrom, (EKizStateOuter) info.StateTo)
        {
            Document = info.Document;
        }

        public GTINPlanInvoiceOutFactory(
            KizDocument kizDocument,
            EKizOperation operationType, EKizStateOuter currentState, EKizStateOuter targetState)
            : base(kizDocument, operationType, 100, currentState, targetState)
        {
            Document = kizDocument;
        }

        public override KizDocument GetResult(
            receive_order_notification_header doc, KizDocument kizDoc)
        {
           
			// The "not found" error is written first, so every early return leaves the document
			// flagged; only EraseErrors on a match clears it.
			kizDoc.WriteError(-2, $"Не найден документ [{kizDoc.DocNum}]", CurrentState);

            // Only the first notification in the response is compared with the document.
            receive_order_notification arrival = doc.receive_order_notifications != null && doc.receive_order_notifications.Count > 0
                ? doc.receive_order_notifications[0]
                : null;
            if (arrival == null)
            {
                return kizDoc;
            }
            // Both doc_num and doc_date must equal DocNum and DocDateOut; on a mismatch the
            // flagged document is returned, while the matched path ends by returning null.
            if (arrival.doc_num != kizDoc.DocNum || arrival.doc_date != kizDoc.DocDateOut)
            {
                return kizDoc;
            }

        
			// сбросим ошибки
			kizDoc.EraseErrors(TargetState);

			kizDoc.DocumentOutId = doc.document_id;
            kizDoc.KizOperationCode = arrival.action_id;
            kizDoc.OperationDate = arrival.operation_date.As<DateTime>();
		
            kizDoc.ReceiveType = arrival.receive_type; // Тип приемки, согласно учетной политике
            kizDoc.Source = arrival.source;
            kizDoc.ReceiveType = 0; // Тип приемки, согласно учетной политике
            kizDoc.ContractType = arrival.contract_type;
            kizDoc.ContractNum = arrival.contract_num;
            kizDoc.DocNum = arrival.doc_num;
            kizDoc.DocDateOut = arrival.doc_date;
            kizDoc.SubjectId = arrival.subject_id;
            kizDoc.ShipperId = arrival.shipper_id;

            
            // Details are gathered from every notification in the response, not just the matched
            // first one.
            var orderDetails = GetOrderDetails(doc);


            // New items inherit ID_DOCUMENT and ID_DOCUMENT_ITEM from the document's first
            // existing item; with no items, both stay Guid.Empty.
            Guid idDocument = Guid.Empty;
            Guid idDocumentItem = Guid.Empty;

            if (kizDoc.Items.Length > 0)
            {
                KizItem kizItem = kizDoc.Items[0];
                idDocument = kizItem.ID_DOCUMENT;
                idDocumentItem = kizItem.ID_DOCUMENT_ITEM;
            }
			

            foreach (receive_order_notification_union product in orderDetails)
            {
                // A detail with a non-blank SSCC becomes an SSCC item even if it also carries an
                // SGTIN; a detail with neither is skipped. Cost and VAT are copied in both cases.
                if (product.sscc_detail != null && !String.IsNullOrWhiteSpace(product.sscc_detail.sscc))
                {
                    kizDoc.Add(new KizItem
                    {
                        SSCC = product.sscc_detail.sscc,
                        ID_DOCUMENT = idDocument,
                        ID_DOCUMENT_ITEM = idDocumentItem,
                        COST = product.cost,
                        VAT_VALUE = product.vat_value
                    });
                }
                else if (!String.IsNullOrWhiteSpace(product.sgtin))
                {
                    kizDoc.Add(new KizItem
                    {
                        GTIN_SGTIN = product.sgtin,
                        ID_DOCUMENT = idDocument,
						ID_DOCUMENT_ITEM = idDocumentItem,
                        COST = product.cost,
                        VAT_VALUE = product.vat_value
                    });
                }
            }

            // IsCompleted marks the search as finished for the rest of the factory's run.
            IsCompleted = true;
            return null;
        }

        /// <summary>
        /// Lazily yields non-null details, skipping null notifications and null detail lists.
        /// GetResult calls it only after the list was found non-empty.
        /// </summary>
        private IEnumerable<receive_order_notification_union> GetOrderDetails(receive_order_notification_header doc)
        {
            foreach (receive_order_notification receiveOrderNotification in doc.receive_order_notifications)
            {
                if (receiveOrderNotification == null) continue;
                if (receiveOrderNotification.order_details == null) continue;

                foreach (receive_order_notification_union orderDetail in receiveOrderNotification.order_details)
                {
                    if (orderDetail != null)
                        yield return orderDetail;
                }
            }
        }

        /// <summary>
        /// start_from follows LoadedDocumentsCounter, which SetTotalLoadedDocuments advances.
        /// Example: after one full page of 100, the next request starts from 100.
        /// </summary>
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

        /// <summary>
        /// The operation is stored alongside both states, because the info constructor needs all
        /// three.
        /// </summary>
        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var result = base.CreateEfRequest(kizDocument);
            result.StateFrom = (int) CurrentState;
            result.StateTo = (int) TargetState;
            result.Operation = (int) OperationType;
            return result;
        }

        public override GTINLifeTimeManager GetLifeTimeManager()
        {
            // The lifetime manager receives this factory, so it can read the factory's own state.
            return new GTINAcceptLifeTimeManager(this);
        }

        public override GTINFault CreateFault()
        {
            return new GTINAcceptFault();
        }

        public override IGTINService GetService()
        {
            // Notifications are read through GTINInfoFromCacheService.
            return new GTINInfoFromCacheService();
        }

        /// <summary>
        /// The document's items are replaced by the response's items. Each item keeps its own error
        /// note; if it has none, it takes ErrorFriendly, else Error. Any item that ends up with a
        /// note is set back to StateFrom. Example: an item with no note, in a response with
        /// ErrorFriendly blank and a non-blank Error, takes that Error and returns to StateFrom.
        /// </summary>
        public override void ApplyEfResponse(KizDocument requestDoc, GTINEfApiInfo responseInfo)
        {
            requestDoc.OperationId = responseInfo.Document.OperationId;
            requestDoc.DocumentOutId = responseInfo.Document.DocumentOutId;
            requestDoc.OperationDate = responseInfo.Document.OperationDate;
            requestDoc.Items = responseInfo.Document.Items;
            foreach (KizItem item in requestDoc.Items)
            {
                item.ERROR_OUTER_NOTE = !String.IsNullOrWhiteSpace(item.ERROR_OUTER_NOTE)
                                            ? item.ERROR_OUTER_NOTE
                                            : (!String.IsNullOrWhiteSpace(responseInfo.ErrorFriendly)
                                                   ? responseInfo.ErrorFriendly
                                                   : responseInfo.Error);
                if (!string.IsNullOrWhiteSpace(item.ERROR_OUTER_NOTE))
                {
                    item.StateOuter = (EKizStateOuter) responseInfo.StateFrom;
                }
            }
        }
    }
}
