/*
 * Builds the receiver's refusal request, addressed by shipper_id, from the cached items in the
 * target state. It carries the from and to states through GTINEfApiInfo so the info-based
 * constructor can restore them. CreateRequest returns null when no item yields a code, which
 * leaves nothing to send. Failures map to GTINRegisterCancelEventFault, and the factory pairs with
 * a one-time lifetime manager and GTINSendServiceEx.
 */
using System.Collections.Generic;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.CancelProcesses
{
    public class GTINRefusalInvoiceFactory : GTINSendFactory<refusal_receiver_header>
    {
        public GTINRefusalInvoiceFactory(GTINEfApiInfo info)
            : base((EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        public GTINRefusalInvoiceFactory(KizDocument kizDocument, EKizStateOuter currentState, EKizStateOuter targetState)
            : base(currentState, targetState)
        {
            Document = kizDocument;
        }

        public override refusal_receiver_header CreateRequest(KizDocument kizDocument)
        {
            var request = new refusal_receiver_header();
            var refusal = new refusal_receiver
            {
                subject_id = kizDocument.SubjectId,
                shipper_id = kizDocument.ShipperId,
                reason = kizDocument.CancelReason,
                operation_date = kizDocument.OperationDate.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                confirm_pausedSpecified = false
            };            

            // Items are read for TargetState, not CurrentState. Each item gets the document's
            // RequestId stamped on it, even when it adds no code.
            var items = Kz.Cache.State.GetAll(kizDocument, TargetState);
            foreach (var item in items)
            {
                item.REQUEST_ID = kizDocument.RequestId;
                // A non-blank SSCC wins, and the item's SGTIN is then ignored; SSCCs are
                // deduplicated, SGTINs are not. For example, items (SSCC A), (SSCC A) and (blank
                // SSCC, SGTIN x) give sscc [A] and sgtin [x].
                var sscc = item.SSCC;
                // ReSharper disable once ConditionIsAlwaysTrueOrFalse
                if (!string.IsNullOrWhiteSpace(sscc))
                {
                    if (refusal.order_details.sscc == null)
                        refusal.order_details.sscc = new List<string>();
                    if (!refusal.order_details.sscc.Contains(sscc))
                        refusal.order_details.sscc.Add(sscc);
                    continue;
                }
                var gtinSgtin = item.GTIN_SGTIN;
                // ReSharper disable once ConditionIsAlwaysTrueOrFalse
                if (gtinSgtin != null)
                {
                    if (refusal.order_details.sgtin == null)
                        refusal.order_details.sgtin = new List<string>();
                    refusal.order_details.sgtin.Add(gtinSgtin);
                }
            }

            // Returns null rather than an empty refusal when both lists are absent or empty, for
            // instance when there are no items or when every item has a blank SSCC and a null
            // SGTIN.
            if ((refusal.order_details.sgtin == null || refusal.order_details.sgtin.Count == 0) &&
                (refusal.order_details.sscc == null || refusal.order_details.sscc.Count == 0)) return null;

            request.refusal_receivers.Add(refusal);            
            return request;
        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var info = base.CreateEfRequest(kizDocument);
            info.StateFrom = (int)CurrentState;
            info.StateTo = (int)TargetState;

            return info;
        }

        public override GTINFault CreateFault()
        {
            return new GTINRegisterCancelEventFault();
        }

        public override GTINLifeTimeManager GetLifeTimeManager()
        {
            return new GTINOneTimeLifeTimeManager();
        }

        public override IGTINService GetService()
        {
            return new GTINSendServiceEx();
        }
    }
}
