/*
 * Matches incoming posting notifications against the document's items, moves matched items to the
 * target outer state and copies the notification's operation date onto the document. GetResult
 * skips items the SGTIN cache already marks for this notification. TryFindItem runs FindItem and
 * then caches the item unless an exception was thrown. FindItem checks each notification's SGTIN
 * and SSCC lists, while AcceptKiz updates AcceptedCounter and IsCompleted on the factory, and
 * these values persist between calls. CreateRequest pages through documents of the operation's
 * type for this receiver from the last 30 days, and CreateFilter keys a filter on the same type
 * code.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.InvoiceOutProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;
using System;
using System.Collections.Generic;

namespace ralraRex.Kiz.Processes.InvoiceProcess
{
    public class GTINPostingNotificationFactory : GTINNotificationFactory<mark_doc_filter_request, posting_notification_header>
    {
        /// <summary>
        /// Casts back the int states and operation written by CreateEfRequest, so info saved from
        /// one factory rebuilds an equivalent one.
        /// </summary>
        public GTINPostingNotificationFactory(GTINEfApiInfo info)
            : base(info.Document, (EKizOperation)info.Operation, 100, (EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        public GTINPostingNotificationFactory(KizDocument kizDocument, EKizOperation operationType, EKizStateOuter currentState, EKizStateOuter targetState)
            : base(kizDocument, operationType, 100, currentState, targetState)
        {
            Document = kizDocument;
        }

        /// <summary>
        /// Returns null once a match completes the document, as the accept service expects;
        /// otherwise notes are written for every item.
        /// </summary>
        public override KizDocument GetResult(posting_notification_header doc, KizDocument kizDoc)
        {
            // Only the first notification's operation date is used; a null or empty list leaves
            // the document's date unchanged.
            if (doc.posting_notifications != null
                && doc.posting_notifications.Count > 0)
            {
                kizDoc.OperationDate = doc.posting_notifications[0].operation_date;
            }
            foreach (var item in kizDoc.Items)
            {
                // The key pairs operation code, item code and notification id, so each item is
                // matched at most once per notification.
                if (Kz.Cache.Sgtin.GetSgtin(OperationTypeCode, item.GTIN_SGTIN_SSCC, doc.document_id))
                {
                    continue;
                }

                // Stops at the first match that completes the document, so the notes loop below
                // does not run.
                if (TryFindItem(doc, kizDoc, item) == null)
                {
                    return null;
                }
            }

            // Items short of the target state get the fixed note. Items at it have their note
            // cleared, so a note from an earlier pass does not remain.
            foreach (var item in kizDoc.Items)
            {
                item.ERROR_OUTER_NOTE = item.StateOuter != TargetState ? "Во входящих документах не обнаружено подтверждение КИЗ" : string.Empty;
            }

            return kizDoc;
        }

        private KizDocument TryFindItem(posting_notification_header doc, KizDocument kizDoc, KizItem item)
        {
            // Only an exception clears this flag. The item is therefore cached after both a null
            // and a document return, while a failure leaves it uncached for a later call.
            bool succeeded = true;
            try
            {
                return FindItem(doc, kizDoc, item);
            }
            catch (Exception)
            {
                succeeded = false;
                throw;
            }
            finally
            {
                if (succeeded)
                {
                    Kz.Cache.Sgtin.SetSgtin(OperationTypeCode, item.GTIN_SGTIN_SSCC, doc.document_id, true);
                }
            }

        }

        /// <summary>
        /// Null means the match completed every item; a match that leaves the document incomplete,
        /// or no match at all, returns the document.
        /// </summary>
        private KizDocument FindItem(posting_notification_header doc, KizDocument kizDoc, KizItem item)
        {
            // Each notification is tried against its SGTIN list first and then its SSCC list; a
            // notification without order details is skipped.
            foreach (var notification in doc.posting_notifications)
            {
                if (notification.order_details == null)
                {
                    continue;
                }

                if (ExistsDetail(notification.order_details.sgtin, item.GTIN_SGTIN))
                {
                    // False means items remain unaccepted, so scanning stops on this match and the
                    // document is returned.
                    if (!AcceptKiz(kizDoc, item))
                    {
                        break;
                    }

                    return null;
                }

                if (ExistsDetail(notification.order_details.sscc, item.SSCC))
                {
                    if (!AcceptKiz(kizDoc, item))
                    {
                        break;
                    }

                    return null;
                }
            }

            return kizDoc;
        }

        private bool ExistsDetail(List<string> details, string itemDetail)
        {
            // Null lists count as empty and whitespace entries never match, so an item with a
            // blank SSCC cannot match through the SSCC list. The comparison is exact and
            // case-sensitive.
            foreach (var detail in details ?? new List<string>())
            {
                if (string.IsNullOrWhiteSpace(detail) || detail != itemDetail)
                {
                    continue;
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        private bool AcceptKiz(KizDocument kizDoc, KizItem kizItem)
        {
            // Counts an item only when its state changes. Example: with four items, the fourth
            // newly accepted item raises the counter to 4, and 4 >= 4 sets IsCompleted.
            if (kizItem.StateOuter != TargetState)
            {
                kizItem.StateOuter = TargetState;
                AcceptedCounter += 1;
            }
            IsCompleted = (AcceptedCounter >= kizDoc.Items.Length);
            return IsCompleted;
        }

        public override mark_doc_filter_request CreateRequest(KizDocument kizDocument)
        {
            // count and start_from page the search: RequestDocumentCount documents from offset
            // LoadedDocumentsCounter.
            var doc = new mark_doc_filter_request()
            {
                count = RequestDocumentCount,
                start_from = LoadedDocumentsCounter,
                filter = new mark_doc_filter()
            };

            doc.filter.doc_type = OperationTypeCode;

            doc.filter.receiver_id = kizDocument.ReceiverId;
            // The window starts at local midnight 30 days before today, whatever the time of day
            // of the run, because the time part is dropped before subtracting.
            doc.filter.start_date = DateTime.Now.Date.AddDays(-30);

            return doc;
        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var efObj = base.CreateEfRequest(kizDocument);
            efObj.StateFrom = (int)CurrentState;
            efObj.StateTo = (int)TargetState;
            efObj.Operation = (int)OperationType;
            return efObj;
        }

        public override GTINLifeTimeManager GetLifeTimeManager()
        {
            return new GTINAcceptLifeTimeManager(this);
        }

        public override Extensions.Traces.GTINFault CreateFault()
        {
            return new GTINAcceptFault();
        }

        public override IGTINService GetService()
        {
            return new GTINAcceptFromCacheService();
        }

        public override IDocExFilter CreateFilter(KizDocument doc)
        {
            return new CommonDocExFilter(OperationTypeCode);
        }

    }
}
