/*
 * Checks incoming move-order notifications against a shipment document's items and moves matching
 * items to TargetState. CreateRequest and CreateFilter describe which notification documents to
 * fetch. GetResult walks the document's items: an item with an entry in Kz.Cache.Sgtin for this
 * operation and notification is skipped. For any other item, TryFindItem scans the notification's
 * order details for the item's SGTIN, its box SSCC, or its SGTIN listed inside a box. A match goes
 * through AcceptKiz, which sets the item's state and updates AcceptedCounter and IsCompleted, and
 * these results are shared across every notification handled by the same instance.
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
    /// <summary>
    /// GTINDirectInvoiceNotificationFactory
    /// </summary>
    public class GTINDirectInvoiceNotificationFactory :
        GTINNotificationFactory<mark_doc_filter_request, move_order_notification_header>
    {
        /// <summary>
        /// Holds the items AcceptKiz has already counted. It lives as long as this factory, so it
        /// spans every notification passed to GetResult.
        /// </summary>
        private readonly HashSet<KizItem> _acceptedItems = new HashSet<KizItem>();

        /// <summary>
        /// Конструктор
        /// </summary>
        public GTINDirectInvoiceNotificationFactory(
            GTINEfApiInfo info)
            : base(
                info.Document,
                (EKizOperation)info.Operation,
                100,
                (EKizStateOuter)info.StateFrom,
                (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public GTINDirectInvoiceNotificationFactory(
            KizDocument kizDocument,
            EKizOperation operationType,
            EKizStateOuter currentState,
            EKizStateOuter targetState)
            : base(
                kizDocument,
                operationType,
                100,
                currentState,
                targetState)
        {
            Document = kizDocument;
        }

        /// <summary>
        /// Извлекает объект
        /// </summary>
        /// <returns></returns>
        public override KizDocument GetResult(
            move_order_notification_header doc,
            KizDocument kizDoc)
        {
            // Because of the short-circuit ||, TryFindItem runs only when the cache has no entry.
            // The loop stops only when TryFindItem returns null. FindItem returns null only after
            // a match for which AcceptKiz reported the document complete, and in that case
            // GetResult returns null.
            var itemableResult = true;
            foreach (var kizItem in kizDoc.Items)
            {
                if (Kz.Cache.Sgtin.GetSgtin(
                    OperationTypeCode,
                    kizItem.GTIN_SGTIN_SSCC,
                    doc.document_id)
                    ||
                    TryFindItem(doc, kizDoc, kizItem) != null)
                {
                    continue;
                }
                itemableResult = false;
                break;
            }

            if (!itemableResult)
            {
                return null;
            }

            // Once every item has passed, each item not in TargetState gets a fixed error note and
            // every other item gets an empty note. This overwrites any note left by an earlier
            // run.
            foreach (var kizItem2 in kizDoc.Items)
            {
                kizItem2.ERROR_OUTER_NOTE = kizItem2.StateOuter != TargetState
                    ? "Во входящих документах не обнаружено подтверждение КИЗ"
                    : string.Empty;
            }

            return kizDoc;
        }

        /// <summary>
        /// TryFindItem
        /// </summary>
        /// <returns></returns>
        private KizDocument TryFindItem(
            move_order_notification_header doc,
            KizDocument kizDoc,
            KizItem item)
        {
            // The flag starts true, so the finally block writes the cache entry on every normal
            // return, whatever FindItem returned. Only an exception clears the flag, and the bare
            // throw rethrows that exception unchanged.
            var sgtinIsExists = true;
            try
            {
                return FindItem(
                    doc,
                    kizDoc,
                    item);
            }
            catch (Exception)
            {
                sgtinIsExists = false;
                throw;
            }
            finally
            {
                if (sgtinIsExists)
                {
                    Kz.Cache.Sgtin.SetSgtin(
                        OperationTypeCode,
                        item.GTIN_SGTIN_SSCC,
                        doc.document_id,
                        true);
                }
            }
        }

        /// <summary>
        /// Order details are checked in sequence against three rules: the detail's SGTIN equals the
        /// item's GTIN_SGTIN, the box SSCC equals the item's SSCC, or the item's GTIN_SGTIN is
        /// among the box's gtin and series pairs. The first matching detail ends the scan. The
        /// method returns null if AcceptKiz reports completion; otherwise it returns kizDoc, which
        /// is also the result when nothing matches.
        /// </summary>
        private KizDocument FindItem(
            move_order_notification_header doc,
            KizDocument kizDoc,
            KizItem item)
        {
            foreach (var moveOrderNotificationSet in GetOrderDetails(
                doc))
            {
                // SGTIN
                if (!string.IsNullOrWhiteSpace(
                    moveOrderNotificationSet.sgtin)
                    &&
                    moveOrderNotificationSet.sgtin == item.GTIN_SGTIN)
                {
                    if (!AcceptKiz(
                        kizDoc,
                        item))
                    {
                        // Breaking out here makes the method return kizDoc for an item that
                        // matched but did not complete the document.
                        break;
                    }
                    return null;
                }

                // SSCC
                if (moveOrderNotificationSet.sscc_detail != null
                    &&
                    !string.IsNullOrWhiteSpace(
                        moveOrderNotificationSet.sscc_detail.sscc)
                    &&
                    moveOrderNotificationSet.sscc_detail.sscc == item.SSCC)
                {
                    if (!AcceptKiz(
                        kizDoc,
                        item))
                    {
                        break;
                    }
                    return null;
                }

                // Detail for SSCC
                if (moveOrderNotificationSet.sscc_detail != null
                    &&
                    moveOrderNotificationSet.sscc_detail.detail != null
                    &&
                    ExistsDetail(moveOrderNotificationSet.sscc_detail.detail, item.GTIN_SGTIN))
                {
                    if (!AcceptKiz(
                        kizDoc,
                        item))
                    {
                        break;
                    }
                    return null;
                }
            }

            return kizDoc;
        }

        /// <summary>
        /// GetOrderDetails
        /// </summary>
        /// <returns></returns>
        private IEnumerable<move_order_notification_union> GetOrderDetails(
            move_order_notification_header doc)
        {
            // Null notifications, null order-detail lists and null entries inside a list are
            // skipped, so FindItem only ever sees non-null details.
            foreach (var moveOrderNotification in doc.move_order_notifications)
            {
                if (moveOrderNotification == null || moveOrderNotification.order_details == null)
                {
                    continue;
                }

                foreach (var orderDetail in moveOrderNotification.order_details)
                {
                    if (orderDetail == null)
                    {
                        continue;
                    }

                    yield return orderDetail;
                }
            }
        }

        /// <summary>
        /// ExistsDetail
        /// </summary>
        /// <returns></returns>
        private bool ExistsDetail(
            List<move_order_notification_detail> details,
            string itemSgtin)
        {
            foreach (var detail in details)
            {
                // The box entry's SGTIN is built as gtin followed by series_number: gtin "A1" with
                // series "B2" gives "A1B2". When both are null, the concatenation yields an empty
                // string, which the blank check rejects.
                var sgtin = detail.gtin + detail.series_number;
                if (!string.IsNullOrWhiteSpace(
                    sgtin)
                    &&
                    sgtin == itemSgtin)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// AcceptKiz
        /// </summary>
        /// <returns></returns>
        private bool AcceptKiz(
            KizDocument kizDoc,
            KizItem kizItem)
        {
            // The state is set on every call, including calls for an item that is already in the
            // set and is not counted again.
            kizItem.StateOuter = TargetState;

            // The counter counts distinct items. The same item matched in several
            // notifications is counted once, and completion needs the counter to reach
            // Items.Length.
            if (_acceptedItems.Add(kizItem))
            {
                AcceptedCounter += 1;
            }
            // Completion compares the distinct count with the number of document items. With four
            // items, three accepted items leave it false, and the fourth distinct item makes it
            // true.
            IsCompleted = (AcceptedCounter >= kizDoc.Items.Length);

            return IsCompleted;
        }

        /// <summary>
        /// CreateRequest
        /// </summary>
        /// <returns></returns>
        public override mark_doc_filter_request CreateRequest(
            KizDocument kizDocument)
        {
            // count comes from RequestDocumentCount and start_from from LoadedDocumentsCounter.
            // The filter carries only the operation type code as doc_type.
            var request = new mark_doc_filter_request
                {
                    count = RequestDocumentCount,
                    start_from = LoadedDocumentsCounter,
                    filter = new mark_doc_filter()
                };
            request.filter.doc_type = OperationTypeCode;
            return request;
        }

        /// <summary>
        /// Формирование объекта для eF_API
        /// </summary>
        /// <returns></returns>
        public override GTINEfApiInfo CreateEfRequest(
            KizDocument kizDocument)
        {
            var efInfo = base.CreateEfRequest(
                kizDocument);
            efInfo.StateFrom = (int)CurrentState;
            efInfo.StateTo = (int)TargetState;
            // Unlike the send factories, the operation type is stored as well, because the
            // info-based constructor reads it back through info.Operation.
            efInfo.Operation = (int)OperationType;
            return efInfo;
        }

        /// <summary>
        /// Время жиловой кэша
        /// </summary>
        /// <returns></returns>
        public override GTINLifeTimeManager GetLifeTimeManager()
        {
            // The accept lifetime manager receives this factory instance, while the send factories
            // create a one-time manager that takes no arguments.
            return new GTINAcceptLifeTimeManager(
                this);
        }

        /// <summary>
        /// CreateFault
        /// </summary>
        /// <returns></returns>
        public override GTINFault CreateFault()
        {
            return new GTINAcceptFault();
        }

        /// <summary>
        /// Клиент 
        /// </summary>
        /// <returns></returns>
        public override IGTINService GetService()
        {
            return new GTINAcceptFromCacheService();
        }

        /// <summary>
        /// Создает фильтр
        /// </summary>
        public override IDocExFilter CreateFilter(
            KizDocument doc)
        {
            // Notifications are narrowed by the operation type code, the document's ShipperId and
            // its DocDate.
            return new ExtendedDocExFilter(
                OperationTypeCode,
                doc.ShipperId,
                doc.DocDate);
        }
    }
}
