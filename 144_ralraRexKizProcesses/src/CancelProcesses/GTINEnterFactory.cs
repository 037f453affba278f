/*
 * Builds the return-to-circulation request for one document. Document fields fill a single
 * return_to_circulation entry. Every item the state cache holds for the document in TargetState
 * adds its codes to order_details and is stamped with the document's RequestId. CreateEfRequest
 * stores the two states as ints in GTINEfApiInfo, and the GTINEfApiInfo constructor casts them
 * back, so the factory can be rebuilt from that record.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.CancelProcesses
{
    public class GTINEnterFactory : GTINSendFactory<return_to_circulation_header>
    {
        public GTINEnterFactory(GTINEfApiInfo info) : 
            base((EKizStateOuter) info.StateFrom, (EKizStateOuter) info.StateTo)
        {
            Document = info.Document;
        }

        public GTINEnterFactory(KizDocument kizDocument, 
            EKizStateOuter currentState, EKizStateOuter targetState) : 
            base(currentState, targetState)
        {
            Document = kizDocument;
        }

        public override return_to_circulation_header CreateRequest(KizDocument kizDocument)
        {
            var result = new return_to_circulation_header();

            var arg = new return_to_circulation {
                subject_id = kizDocument.SubjectId,
                withdrawal_reason = kizDocument.WithdrawalReason,
                reason_return = kizDocument.EnterReason,
                reason_returnSpecified = !(kizDocument.EnterReason == 0),
                operation_date = kizDocument.OperationDate.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz")
            };

            foreach (var loaded in Kz.Cache.State.GetAll(kizDocument, TargetState))
            {
                // Setting RequestId here changes the cached items themselves, which links each one
                // to the request being built.
                loaded.REQUEST_ID = kizDocument.RequestId;

                GTINUtils.With(loaded.GTIN_SGTIN, x => arg.order_details.Add(x));
            }

            // When no cached item yields a code, null is returned instead of a request with an
            // empty return entry.
            if (arg.order_details.Count == 0) return null;

            result.return_to_circulations.Add(arg);

            return result;
        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var info = base.CreateEfRequest(kizDocument);

            info.StateFrom = (int) CurrentState;

            info.StateTo = (int) TargetState;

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
