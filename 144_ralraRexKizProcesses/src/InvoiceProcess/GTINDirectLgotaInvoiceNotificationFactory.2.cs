/*
 * Matches invoice items against incoming dispatch notifications and moves each matched item to the
 * target outer state. GetResult walks the document's items and skips those the SGTIN cache already
 * marks as handled for this notification. For the rest, TryFindItem runs FindItem and then records
 * the item in the cache. FindItem scans each notification's SGTIN and SSCC lists, and AcceptKiz
 * advances the AcceptedCounter and IsCompleted values held on the factory. A null result means the
 * last match completed the document; otherwise every item gets an error note unless it reached the
 * target state.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;
using System;
using System.Collections.Generic;

namespace ralraRex.Kiz.Processes.InvoiceProcess
{
    public class GTINDirectLgotaInvoiceNotificationFactory : GTINNotificationFactory<mark_doc_filter_request, state_dispatch_notification_header>
    {
        /// <summary>
        /// Casts the states and operation back to enums from the ints that CreateEfRequest stores,
        /// so a factory rebuilt from saved info resumes with the same settings.
        /// </summary>
        public GTINDirectLgotaInvoiceNotificationFactory(GTINEfApiInfo info)
            : base(info.Document, (EKizOperation)info.Operation, 100, (EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        public GTINDirectLgotaInvoiceNotificationFactory(KizDocument kizDocument, EKizOperation operationType, EKizStateOuter currentState, EKizStateOuter targetState)
            : base(kizDocument, operationType, 100, currentState, targetState)
        {
            Document = kizDocument;
        }

        public override KizDocument GetResult(state_dispatch_notification_header doc, KizDocument kizDoc)
        {
            foreach (var item in kizDoc.Items)
            {
                // The cache key combines operation code, item code and notification id, so each
                // item is checked at most once per notification, even across repeated calls.
                if (Kz.Cache.Sgtin.GetSgtin(OperationTypeCode, item.GTIN_SGTIN_SSCC, doc.document_id))
                {
                    continue;
                }

                // Null from TryFindItem means every item is now accepted, so the method returns
                // null at once and writes no notes.
                if (TryFindItem(doc, kizDoc, item) == null)
                {
                    return null;
                }
            }

            // Runs only when no match completed the document. Items short of the target state get
            // the fixed note, and the rest have their note cleared.
            foreach (var item in kizDoc.Items)
            {
                item.ERROR_OUTER_NOTE = item.StateOuter != TargetState ? "Во входящих документах не обнаружено подтверждение КИЗ" : string.Empty;
            }

            return kizDoc;
        }

        private KizDocument TryFindItem(state_dispatch_notification_header doc, KizDocument kizDoc, KizItem item)
        {
            // Stays true unless FindItem throws, so the finally block caches the item after a
            // normal return, whether FindItem returned null or the document.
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

        private KizDocument FindItem(state_dispatch_notification_header doc, KizDocument kizDoc, KizItem item)
        {
            foreach (var notification in doc.state_dispatch_notifications)
            {
                if (notification.order_details == null)
                {
                    continue;
                }

                // Each notification's SGTIN list is tried before its SSCC list, and the first
                // notification holding either code decides the outcome.
                if (ExistsDetail(notification.order_details.sgtin, item.GTIN_SGTIN))
                {
                    if (!AcceptKiz(kizDoc, item))
                    {
                        // False from AcceptKiz means items remain unaccepted, so the scan stops
                        // and the document is returned; true returns null to signal completion.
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
            // A null list counts as empty and whitespace entries are skipped, so a blank item code
            // never matches. The comparison is exact and case-sensitive.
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
            // Only a change of state adds to the counter, so an item already at the target state
            // is not counted again. Example: three items accepted one by one give counts 1, 2 and
            // 3, and IsCompleted turns true on the third because 3 >= 3.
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
            // Pages the search: asks for RequestDocumentCount documents starting at offset
            // LoadedDocumentsCounter, filtered only by document type.
            var doc = new mark_doc_filter_request()
            {
                count = RequestDocumentCount,
                start_from = LoadedDocumentsCounter,
                filter = new mark_doc_filter()
            };

            doc.filter.doc_type = OperationTypeCode;

            return doc;
        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            // Stores the states and operation as ints on the base info; the GTINEfApiInfo
            // constructor casts them back.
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
    }
}
