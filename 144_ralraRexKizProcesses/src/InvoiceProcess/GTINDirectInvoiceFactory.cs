/*
 * Builds the outgoing accept request for one shipment document, along with the objects that go
 * with that request. CreateRequest asks Kz.Cache.State for the document's items under TargetState
 * and keeps only those whose StateOuter equals CurrentState. It collects their SSCC or SGTIN codes
 * into a single accept entry and returns null when no code was collected. CreateEfRequest stores
 * both states in the info object, so the info-based constructor can rebuild an equal factory. The
 * other overrides supply the fault, lifetime manager and service used with this request.
 */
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
    /// Отгрузка.
    /// </summary>
    public class GTINDirectInvoiceFactory :
        GTINSendFactory<accept_header>
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="info"></param>
        public GTINDirectInvoiceFactory(
            GTINEfApiInfo info)
            : base(
                (EKizStateOuter)info.StateFrom,
                (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="kizDocument"></param>
        /// <param name="currentState"></param>
        /// <param name="targetState"></param>
        public GTINDirectInvoiceFactory(
            KizDocument kizDocument,
            EKizStateOuter currentState,
            EKizStateOuter targetState)
            : base(
                currentState,
                targetState)
        {
            Document = kizDocument;
        }

        /// <summary>
        /// Создание request
        /// </summary>
        /// <returns></returns>
        public override accept_header CreateRequest(
            KizDocument kizDocument)
        {
            var result = new accept_header();
            
            // The counterparty is the other side of the shipment. When ShipperId equals SubjectId,
            // ReceiverId is sent; otherwise ShipperId is sent. For subject 5, shipper 5 and
            // receiver 9 the counterparty is 9. The operation date is converted to local time and
            // written with milliseconds and the UTC offset.
            var accept =
                new accept
                    {
                        subject_id = kizDocument.SubjectId,
                        counterparty_id = kizDocument.ShipperId == kizDocument.SubjectId
                                              ? kizDocument.ReceiverId
                                              : kizDocument.ShipperId,
                        operation_date = kizDocument.OperationDate.ToLocalTime().ToString(
                            "yyyy-MM-ddTHH:mm:ss.fffzzz")
                    };

            foreach (var kizItem in Kz.Cache.State.GetAll(kizDocument, TargetState))
            {
                // An item cached under TargetState whose StateOuter is anything other than
                // CurrentState is left out of the request entirely and does not get the RequestId.
                if (kizItem.StateOuter != CurrentState)
                {
                    continue;
                }

                // Every included item is tagged with the document's RequestId, whether it ends up
                // as an SSCC or an SGTIN line.
                kizItem.REQUEST_ID = kizDocument.RequestId;
                var sscc = kizItem.SSCC;
                // An item with a non-blank SSCC is sent only by that box code, never also by its
                // SGTIN. Several items in one box yield one SSCC entry because of the Contains
                // check.
                if (!string.IsNullOrWhiteSpace(
                    sscc))
                {
                    if (accept.order_details.sscc == null)
                    {
                        accept.order_details.sscc = new List<string>();
                    }

                    if (!accept.order_details.sscc.Contains(sscc))
                        accept.order_details.sscc.Add(
                            sscc);
                    continue;
                }

                // Only items without an SSCC reach this point. A null SGTIN is skipped, and SGTINs
                // are added without a duplicate check.
                var sgtin = kizItem.GTIN_SGTIN;
                if (sgtin == null)
                {
                    continue;
                }

                if (accept.order_details.sgtin == null)
                {
                    accept.order_details.sgtin = new List<string>();
                }

                accept.order_details.sgtin.Add(
                    sgtin);
            }

            // Each list is created only when its first code arrives, so both null and zero count
            // are treated as empty.
            if ((accept.order_details.sgtin == null || accept.order_details.sgtin.Count == 0)
                && (accept.order_details.sscc == null || accept.order_details.sscc.Count == 0))
            {
                // Пустой документ
                return null;
            }

            result.accepts.Add(
                accept);
            return result;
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
            // The states are stored as ints; the info-based constructor casts them back, so a
            // factory rebuilt from this info gets the same pair.
            efInfo.StateFrom = (int)CurrentState;
            efInfo.StateTo = (int)TargetState;
            return efInfo;
        }

        /// <summary>
        /// CreateFault
        /// </summary>
        /// <returns></returns>
        public override GTINFault CreateFault()
        {
            return new GTINRegisterReceivingEventFault();
        }

        /// <summary>
        /// Время жиловой кэша
        /// </summary>
        /// <returns></returns>
        public override GTINLifeTimeManager GetLifeTimeManager()
        {
            return new GTINOneTimeLifeTimeManager();
        }


        /// <summary>
        /// Клиент 
        /// </summary>
        /// <returns></returns>
        public override IGTINService GetService()
        {
            return new GTINSendServiceEx();
        }
    }
}
