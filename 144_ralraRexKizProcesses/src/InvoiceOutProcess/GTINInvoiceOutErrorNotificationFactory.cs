/*
 * Matches a loaded error notification against a KIZ document's items and writes the matching error
 * codes onto those items. GetResult skips any item whose cache lookup by operation code, item code
 * and notification document id returns true. For other items, TryFindItem runs FindItem and then
 * records that key. FindItem looks through the flattened order details and counts each match in
 * the inherited AcceptedCounter. CreateEfRequest stores the states and the operation so the
 * GTINEfApiInfo constructor can rebuild the factory.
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
    /// <summary>
    /// Фабрика для получения кодов ошибок при отправке сообщений о перемещении
    /// </summary>
    public class GTINInvoiceOutErrorNotificationFactory : GTINNotificationFactory<mark_doc_filter_request, receive_order_errors_notification_header>
    {
        /// <summary>
        /// Конструктор фабрики
        /// </summary>
        /// <param name="info">Информациыя запроса на создание задачи</param>
        public GTINInvoiceOutErrorNotificationFactory(GTINEfApiInfo info) : base(info.Document, (EKizOperation)info.Operation, 100, (EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        /// <summary>
        /// Конструктор фабрики
        /// </summary>
        /// <param name="kizDocument">Данные документа</param>
        /// <param name="operationType">Тип операции</param>
        /// <param name="currentState">Текущий статус документа</param>
        /// <param name="targetState">Целевой статус</param>
        public GTINInvoiceOutErrorNotificationFactory(KizDocument kizDocument, EKizOperation operationType, EKizStateOuter currentState, EKizStateOuter targetState) : base(kizDocument, operationType, 100, currentState, targetState)
        {
            Document = kizDocument;
        }

        /// <inheritdoc />
        public override KizDocument GetResult(receive_order_errors_notification_header doc, KizDocument kizDoc)
        {
            // Returns null as soon as one item makes FindItem report completion. For example, with
            // three items and AcceptedCounter starting at 0, the third matched item raises the
            // counter to 3, 3 >= 3 sets IsCompleted, and null comes back. Because &&
            // short-circuits, matching runs only for items whose cache lookup returns false.
            foreach (var item in kizDoc.Items)
            {
                if (!Kz.Cache.Sgtin.GetSgtin(OperationTypeCode, item.GTIN_SGTIN_SSCC, doc.document_id) &&
                    null == TryFindItem(doc, kizDoc, item))
                {
                    return null;
                }
            }

            return kizDoc;
        }

        private KizDocument TryFindItem(receive_order_errors_notification_header doc, KizDocument kizDoc, KizItem item)
        {
            // isOk lets the finally block tell a normal return from an exception. The cache entry
            // is written after FindItem returns, whether the result is null or the document. When
            // FindItem throws, nothing is recorded and the exception propagates unchanged.
            var isOk = true;
            try
            {
                return FindItem(doc, kizDoc, item);
            }
            catch (Exception)
            {
                isOk = false;
                throw;
            }
            finally
            {
                if (isOk)
                {
                    Kz.Cache.Sgtin.SetSgtin(OperationTypeCode, item.GTIN_SGTIN_SSCC, doc.document_id, true);
                }
            }
        }

        private KizDocument FindItem(receive_order_errors_notification_header doc, KizDocument kizDoc, KizItem item)
        {
            // AcceptKiz runs only when a matching detail was found, so AcceptedCounter counts
            // matched items rather than checked ones. A fresh GetOrderDetails enumeration is
            // created for every item.
            if (ExistsDetail(GetOrderDetails(doc), item) && AcceptKiz(kizDoc))
            {
                return null;
            }

            return kizDoc;
        }

        private IEnumerable<receive_order_errors_notification_errors> GetOrderDetails(receive_order_errors_notification_header doc)
        {
            // Flattens all notifications into one lazy sequence, skipping null notifications, null
            // order_details lists and null entries, so ExistsDetail never sees a null detail.
            foreach (var receiveOrderErrorsNotification in doc.receive_order_errors_notifications)
            {
                if (null != receiveOrderErrorsNotification && null != receiveOrderErrorsNotification.order_details)
                {
                    foreach (var orderDetail in receiveOrderErrorsNotification.order_details)
                    {
                        if (null != orderDetail)
                        {
                            yield return orderDetail;
                        }
                    }

                }

            }

        }

        private bool ExistsDetail(IEnumerable<receive_order_errors_notification_errors> details, KizItem item)
        {
            foreach (var detail in details)
            {
                // Blank object ids are skipped, so one can never match an item whose SSCC is an
                // empty string.
                if (!string.IsNullOrWhiteSpace(detail.object_id))
                {
                    if (detail.object_id == item.GTIN_SGTIN || detail.object_id == item.SSCC)
                    {
                        // Only the first matching detail is written; error_code is converted to
                        // int and stored with the current state.
                        item.WriteError(detail.error_code.As<int>(), detail.error_desc, CurrentState);
                        return true;
                    }
                }
            }

            return false;
        }

        private bool AcceptKiz(KizDocument kizDoc)
        {
            // AcceptedCounter and IsCompleted live on the factory instance, so the count carries
            // across every GetResult call on it. Completion means the number of matches has
            // reached kizDoc.Items.Length.
            AcceptedCounter += 1;
            IsCompleted = AcceptedCounter >= kizDoc.Items.Length;
            return IsCompleted;
        }

        /// <inheritdoc />
        public override mark_doc_filter_request CreateRequest(KizDocument kizDocument)
        {
            // start_from takes LoadedDocumentsCounter and count takes RequestDocumentCount, so
            // successive requests page through documents filtered only by the operation's
            // doc_type.
            var result = new mark_doc_filter_request
            {
                count = RequestDocumentCount,
                start_from = LoadedDocumentsCounter,
                filter = new mark_doc_filter()
            };
            result.filter.doc_type = OperationTypeCode;
            return result;
        }

        /// <inheritdoc />
        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            // These int casts mirror the casts in the GTINEfApiInfo constructor, so a factory
            // rebuilt from this info gets the same states and operation.
            var result = base.CreateEfRequest(kizDocument);
            result.StateFrom = (int) CurrentState;
            result.StateTo = (int) TargetState;
            result.Operation = (int) OperationType;
            return result;
        }

        /// <inheritdoc />
        public override GTINLifeTimeManager GetLifeTimeManager()
        {
            return new GTINAcceptLifeTimeManager(this);
        }

        /// <inheritdoc />
        public override GTINFault CreateFault()
        {
            return new GTINAcceptFault();
        }

        /// <inheritdoc />
        public override IGTINService GetService()
        {
            return new GTINAcceptFromCacheService();
        }
    }
}
